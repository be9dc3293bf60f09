using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Storage;

namespace Glowbz
{
	public class StandardLevelController : LevelController
	{
		private DirectorState state;
		
		private DirectorState prevState;

		private GameType gameType;
		private Difficulty difficulty;
		private int level;
		private float timer;
		private float deathTimer;
		
		private long score;
		private int credits;

		private float glowPowerTarget;
		private float glowPower;
		private Stats stats;
		
		private bool levelFinished;
		private bool levelComplete;
		private bool levelCompleteAssetsLoaded;
		private int bossWarningCount;

		private GameObject dimmer;
		private GameObject returnToMenu;
		private GameObject areYouSure;
		private GameObject bossWarning;
		private GameObject levelCompleteImage;
		private GameObject pause;
		private PlayerController playerController;
		private HighScoreManager highScoreManager;
		private ProfileManager profileManager;

		public override void Start()
		{
		}

	    protected override void UpdateController(float time)
        {
			base.UpdateController(time);
		}
	}
}
