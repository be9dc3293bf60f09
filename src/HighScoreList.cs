/*
 * Keeps at most ten score records, inserting at an index the caller chooses. The list never sorts
 * itself, so the caller must pick the index that keeps the order.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Glowbz
{
	public class HighScoreList
	{
		public const int MaxHighScores = 10;

		private List<ScoreRecord> scores;
		public List<ScoreRecord> Scores { get { return this.scores; } set { this.scores = value; } }
	
		public HighScoreList()
		{
			this.scores = new List<ScoreRecord>();
		}

		/// <summary>
		/// The index must lie between 0 and Count. Inserting at 10 into a full list adds the record
		/// and then drops it straight away.
		/// </summary>
		public void Insert(int index, string name, decimal score, int level)
		{
			ScoreRecord record = new ScoreRecord(name, score, level);
			this.scores.Insert(index, record);
			if(this.scores.Count > MaxHighScores) this.scores.RemoveAt(MaxHighScores);  // delete the extra record and keep size at 10 records
		}

		public void CreateDefaultEntries()
		{
		    // Appends rather than replaces, so calling this on a non-empty list grows it past ten.
		    for (int i = 0; i < MaxHighScores; i++)
		    {
				this.scores.Add(new ScoreRecord("Player", 1000, 1));
			}
		}
	}
}
