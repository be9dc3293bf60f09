/*
 * Chooses where spawned objects enter and which way they head. Start finds the game director, arms
 * the spawn timer with the initial delay plus a random 0 to 1 extra, and on the first Start of any
 * spawner builds a static table of spawn rectangles from the screen size. GetSpawnRegion picks one
 * enabled region uniformly. CalculateStartDirection maps that region to an angle, which
 * CalcDirectionVector jitters and turns into a unit vector.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;

namespace Glowbz
{
	public class Spawner : GameComponent	
	{
		[Flags]
		public enum SpawnRegion { Left = 1, Right = 2, Top = 4, Bottom = 8, GameArea = 16 }

		protected Timer spawnTimer;
		protected float initialDelay;
		protected float spawnInterval;
		protected float spawnIntervalRandomModifier;

		protected bool repeat = true;
		protected int repeatCount;
		protected int repeatCounter;
		protected bool staticSpawnPosition;
		/// <summary>
		/// Both statics are shared by all spawners and built once, sized by the screen at that
		/// first Start.
		/// </summary>
		protected static Dictionary<SpawnRegion, Rectangle> regions;
		protected static List<SpawnRegion> randomSpawnRegionList;
		protected SpawnRegion spawnRegions;
		protected float angle;
		protected float angleVariation;

		protected GameDirector director;

		#region Properties

		public float InitialDelay
		{
			get { return initialDelay; }
			set { initialDelay = value; }
		}

		public float SpawnInterval
		{
			get { return spawnInterval; }
			set { spawnInterval = value; }
		}

		public float SpawnIntervalRandomModifier
		{
			get { return spawnIntervalRandomModifier; }
			set { spawnIntervalRandomModifier = value; }
		}

		public bool Repeat
		{
			get { return repeat; }
			set { repeat = value; }
		}

		public int RepeatCount
		{
			get { return repeatCount; }
			set { repeatCount = value; }
		}

		public SpawnRegion SpawnRegions
		{
			get { return spawnRegions; }
			set { spawnRegions = value; }
		}

		public float Angle
		{
			get { return angle; }
			set { angle = value; }
		}

		public float AngleVariation
		{
			get { return angleVariation; }
			set { angleVariation = value; }
		}

		#endregion

		public Spawner()
			: base()
		{
			spawnTimer = new Timer(0);
		}

		public override void  Start()
		{
			director = SceneManager.GetGameObject(Template.GameDirector).GetComponent<GameDirector>();

			spawnTimer.Time = initialDelay + ((float)Core.Random.NextDouble());
			spawnTimer.Reset();
			repeatCounter = 0;

			if (regions == null)
			{
				randomSpawnRegionList = new List<SpawnRegion>(5);

				// Edge regions cover the middle 75% of a side, starting 12.5% in; a 720 px height
				// gives offset 90 and span 540.
				int availableVerticalArea = (int)(Engine.Screen.Y * 0.75f);
				int verticalOffset = (int)(Engine.Screen.Y * 0.125f);
				int availableHorizontalArea = (int)(Engine.Screen.X * 0.75f);
				int horizontalOffset = (int)(Engine.Screen.X * 0.125f);
				int thickness = 25;
				int spawnDistance = 25; // meant to be 1 texture length away outside the game area 

				regions = new Dictionary<SpawnRegion, Rectangle>();
				// Left and Top span -50 to -25, beyond the near edge, while Right and Bottom start
				// 25 px past the far edge.
				regions.Add(SpawnRegion.Left, new Rectangle(-spawnDistance * 2, verticalOffset, thickness, availableVerticalArea));
				regions.Add(SpawnRegion.Right, new Rectangle((int)Engine.Screen.X + spawnDistance, verticalOffset, thickness, availableVerticalArea));
				regions.Add(SpawnRegion.Top, new Rectangle(horizontalOffset, -spawnDistance * 2, availableHorizontalArea, thickness));
				regions.Add(SpawnRegion.Bottom, new Rectangle(horizontalOffset, (int)Engine.Screen.Y + spawnDistance, availableHorizontalArea, thickness));

				Rectangle gameArea = new Rectangle(0, 0, (int)Engine.Screen.X, (int)Engine.Screen.Y);
				// Negative inflate shrinks each side by 10%, so a 1280 wide screen gives X 128 and
				// width 1024.
				gameArea.Inflate((int)-(gameArea.Width * 0.1f), (int)-(gameArea.Height * 0.1f));
				regions.Add(SpawnRegion.GameArea, gameArea);
			}
		}

		protected SpawnRegion GetSpawnRegion()
		{
			// Needs Start to have run first, since Start creates the list; if no flag is set the
			// list is empty and indexing it throws.
			randomSpawnRegionList.Clear();
			// i takes the values 1, 2, 4, 8, 16.
			for (int i = 1; i <= (int)SpawnRegion.GameArea; i *= 2)
			{
				if (((int)spawnRegions & i) == i)
				{
					randomSpawnRegionList.Add((SpawnRegion)i);
				}
			}

			return randomSpawnRegionList[Core.Random.Next(0, randomSpawnRegionList.Count)];
		}

		protected Vector2 CalculateStartDirection(SpawnRegion region)
		{
			// Edge regions override the configured angle in degrees, with Y pointing down so 90
			// heads down from Top; GameArea and combined flags keep it.
			float angle = this.angle;
			switch (region)
			{
				case SpawnRegion.Left:
					angle = 0;
					break;
				case SpawnRegion.Right:
					angle = 180;
					break;
				case SpawnRegion.Top:
					angle = 90;
					break;
				case SpawnRegion.Bottom:
					angle = 270;
					break;
				case SpawnRegion.Left | SpawnRegion.Top:
					break;
			}

			return CalcDirectionVector(angle);
		}

		protected Vector2 CalcDirectionVector(float angle)
		{
			// With variation 15 and angle 90 this gives 75 to 105 degrees, then radians wrapped to
			// the range -pi to pi.
			float directionAngle = (float)(Core.Random.NextDouble() * (angleVariation * 2));
			directionAngle -= angleVariation;
			directionAngle += angle;
			directionAngle = MathHelper.ToRadians(directionAngle);
			directionAngle = MathHelper.WrapAngle(directionAngle);

			Vector2 direction = new Vector2((float)Math.Cos(directionAngle), (float)Math.Sin(directionAngle));
			return direction;
		}
	}
}
