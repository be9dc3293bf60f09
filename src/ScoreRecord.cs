/*
 * Holds one high-score entry: a name, a decimal score and a level, set through the three-argument
 * constructor or one property at a time.
 */
namespace Glowbz
{
	public class ScoreRecord
	{
		private string name;
		public string Name { get { return this.name; } set { this.name = value; } }

		private decimal score;
		public decimal Score { get { return this.score; } set { this.score = value; } }

		private int level;
		public int Level { get { return this.level; } set { this.level = value; } }

		public ScoreRecord()
		{
		}

		public ScoreRecord(string name, decimal score, int level)
		{
			this.name = name;
			this.score = score;
			this.level = level;
		}
	}
}
