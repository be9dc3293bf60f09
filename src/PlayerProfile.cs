/*
 * Plain holder for a player's name, level, score, credits and two volume levels, with no checks on
 * any value.
 */
namespace Glowbz
{
	public class PlayerProfile
	{
		private string name;
		public string Name { get { return this.name; } set { this.name = value; } }

		private int level;
		public int Level { get { return this.level; } set { this.level = value; } }

		private long score;
		public long Score { get { return this.score; } set { this.score = value; } }

		private int credits;
		public int Credits { get { return this.credits; } set { this.credits = value; } }

		private int volume;
		public int Volume { get { return this.volume; } set { this.volume = value; } }

		private int musicVolume;
		public int MusicVolume { get { return this.musicVolume; } set { this.musicVolume = value; } }

		/// <summary>
		/// Leaves the name null and every number zero.
		/// </summary>
		public PlayerProfile()
		{
		}

		/// <summary>
		/// Sets only the name; level, score, credits and both volumes stay zero.
		/// </summary>
		public PlayerProfile(string name)
		{
			this.Name = name;
		}
	}
}
