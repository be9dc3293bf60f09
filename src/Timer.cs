/*
 * Holds a countdown that each Update lowers by the elapsed amount, stopping at zero, and Reset
 * restarts from Time.
 */
namespace Glowbz
{
	/// <summary>
	/// Counts down from Time to 0
	/// </summary>
	public class Timer
	{
		private float time;
		private float current;

		/// <summary>
		/// Setting Time changes Current only at the next Reset.
		/// </summary>
		public float Time { get { return this.time; } set { this.time = value; } }
		public float Current { get { return this.current; } }
		public bool Finished { get { return this.current <= 0.0f; } }

		public Timer(float time)
		{
			this.time = time;
			this.current = time;
		}

		public void Reset()
		{
			this.current = this.time;
		}

		public void Update(float time)
		{
			this.current -= time;
			// An overshoot such as 0.5 minus 0.7 gives 0, not -0.2.
			if(this.current < 0.0f) this.current = 0.0f;
		}
	}
}
