/*
 * A collectible glow that drifts across the play area and moves through a small state machine held
 * in glowState: it drifts in Normal, is pulled toward the player in Attract, follows the player's
 * trail in Chain, homes on an enemy or on a player target in Eaten, PlayerUsedHealth and
 * PlayerUsedEnergy, and flies to the home object in Home. Start must run before Update, because it
 * resolves the player, trail, home, enemy list and director references that every state reads. The
 * glow shares the Trail's Chain list, adding itself when picked up and removing itself when it
 * leaves. Only Home pays out power and score, and only the two PlayerUsed states change the
 * player's health or energy.
 */
#region Using Directives
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
#endregion

namespace Glowbz {
    /// <summary>
    /// This GameComponent handles the glow.
    /// </summary>
    public class Glow : GameComponent {
        #region Fields

        /// <summary>
        /// Start sets the glow's power to this value times the GlowType ordinal plus one, so
        /// ordinal 0 gives 25 and ordinal 2 gives 75.
        /// </summary>
        public const int GlowPowerValueMultiplier = 25;
        public const float GlowPowerDecayRate = 1.5f;

        // Glow logic properties...
        float glowPower;
        /// <summary>
        /// A copy of the starting power, taken in Start.
        /// </summary>
        float maxGlowPower;
        GlowState glowState;
        GlowType glowType;

        /// <summary>
        /// direction and speed are the drift values set from outside. currentDirection and
        /// currentSpeed are what Move actually applies each frame.
        /// </summary>
        Vector2 direction;
        Vector2 currentDirection;
        float speed;
        /// <summary>
        /// In Normal this is speed * time, a per-frame step. The chasing states instead add 6 *
        /// time every frame and never reset it, so the step keeps growing: at 60 frames per second
        /// it reaches about 6 units per frame after one second.
        /// </summary>
        float currentSpeed;

        /// <summary>
        /// The object homed on in the Eaten and PlayerUsed states. Start clears it.
        /// </summary>
        GameObject target;
        Timer fullPowerTimer;
        float alpha;
        /// <summary>
        /// Set true in Start. When false, a Normal glow still drifts but skips the pickup and enemy
        /// checks.
        /// </summary>
        bool collectable;

        int stage;

        SoundEffect dieSound;

        SoundEffect collectSound;
        /// <summary>
        /// One instance is reused for every pickup sound of this glow.
        /// </summary>
        SoundEffectInstance collectSoundInstance;

        Sprite sprite;
        GameObject player;
        PlayerController playerController;
        Trail trail;
        GameObject home;
        HomeController homeController;
        EnemyList enemyList;
        GameDirector director;

        #endregion
        #region Properties

        /// <summary>
        /// Gets and sets the GlowState.
        /// </summary>
        public GlowState GlowState {
            get { return glowState; }
            set { glowState = value; }
        }

        /// <summary>
        /// Gets and sets the GlowType
        /// </summary>
        public GlowType GlowType {
            get { return glowType; }
            set { glowType = value; }
        }

        /// <summary>
        /// Gets and sets the direction.
        /// </summary>
        public Vector2 Direction {
            get { return direction; }
            set { direction = value; }
        }

        /// <summary>
        /// Gets and sets the speed.
        /// </summary>
        public float Speed {
            get { return speed; }
            set { speed = value; }
        }

        /// <summary>
        /// Gets and sets the target
        /// </summary>
        public GameObject Target {
            get { return target; }
            set { target = value; }
        }
        #endregion

        /// <summary>
        /// Initializes a new instance of the Glow class.
        /// </summary>
        public Glow() {
            fullPowerTimer = new Timer(3.0f);

            // The sound is loaded at construction, before Start runs.
            collectSound = Engine.Load<SoundEffect>(@"audio/IndieSFX/pickups/glow_pickup");
            collectSoundInstance = collectSound.CreateInstance();
        }

        //--------------------------------------------------------------------------

        /// <summary>
        /// Activate GameComponent and set default values.
        /// </summary>
        public override void Start() {

            // Each reference below is read by Update, so none of them may be null once the glow is
            // running.
            sprite = this.GetComponent<Sprite>();

            player = SceneManager.GetGameObject(Template.Player);
            playerController = player.GetComponent<PlayerController>();
            trail = player.GetComponent<Trail>();
            home = SceneManager.GetGameObject(Template.Home);
            homeController = home.GetComponent<HomeController>();
            enemyList = SceneManager.GetGameObject(Template.EnemyList).GetComponent<EnemyList>();
            director = SceneManager.GetGameObject(Template.GameDirector).GetComponent<GameDirector>();

            target = null;

            glowState = GlowState.Normal;
            alpha = 1.0f;

            collectable = true;

            stage = 1;

            glowPower = GlowPowerValueMultiplier * ((int)glowType + 1);
            maxGlowPower = glowPower;
        }

        //--------------------------------------------------------------------------
		
		/// <summary>
		/// Update this GameComponent.
		/// </summary>
		/// <param name="time">The elapsed game time.</param>
        public override void Update(float time) {
            // While the director is not Running, the glow neither moves nor changes state.
            if (director.State != DirectorState.Running)
                return;
            
            // The position is truncated to an integer Point because the active area is tested with
            // Rectangle.Contains.
            Point point = new Point((int)gameObject.Position.X, (int)gameObject.Position.Y);

            // Leaving the active area destroys any glow. Once the level is finished, every glow
            // not in Normal is destroyed too, which clears out chained and homing glows.
            if (!director.GameObjectActiveArea.Contains(point) ||
                (director.LevelFinished && (glowState != GlowState.Normal))) {
                    Destroy();
                    return;
            }

            float distance;
            switch (glowState) {
                case GlowState.Attract:
                    // Attract lasts only while the chain has room. A full chain drops the glow
                    // back to Normal, and it keeps its current velocity for that frame.
                    if (trail.Chain.Count < trail.MaxItemsInChain) {
                        distance = Vector2.DistanceSquared(player.Position, gameObject.Position);
                        // Squared distances are compared to squared radii, which avoids a square
                        // root. A pickup radius of 40 compares against 1600.
                        if (distance < Math.Pow(playerController.PickupRadius, 2)) {
                            trail.Chain.Add(this);
                            glowState = GlowState.Chain;
                            AudioManager.Play(collectSoundInstance);
                        } else {
                            currentDirection = Vector2.Normalize(player.Position - gameObject.Position);
                            currentSpeed += 6.0f * time;
                        }
                    } else {
                        glowState = GlowState.Normal;
                    }

                    Move();
                    break;

                case GlowState.Chain:
                    // A chained glow is sent home when the player comes within pickup radius of
                    // home. It also leaves the chain and goes home at once while the home effect
                    // is active.
                    if (!playerController.HomeEffect.Active) {
                        if (Vector2.Distance(home.Position, player.Position) < playerController.PickupRadius)
                            SendHome();
                        else {
                            Vector2 position = trail.GetTrailPosition(this) - gameObject.Position;
                            // The glow re-aims only when it is more than 1 unit from its trail
                            // slot. This avoids normalizing a near-zero vector, and otherwise it
                            // keeps its last heading.
                            if (position.LengthSquared() > 1.0f) {
                                currentDirection = Vector2.Normalize(position);
                            }
                            // The glow copies the player's speed so the chain moves at the
                            // player's pace.
                            currentSpeed = playerController.CurrentSpeed;
                            Move();
                        }
                    } else {
                        trail.Chain.Remove(this);
                        SendHome();
                    }
                    break;

                case GlowState.Eaten:
                case GlowState.PlayerUsedHealth:
                case GlowState.PlayerUsedEnergy:
                    // If the target is gone or inactive, the glow reverts to Normal and drifts
                    // again.
                    if (target == null || !target.Active) {
                        target = null;
                        glowState = GlowState.Normal;
                        Move();
                    } else {
                        distance = Vector2.DistanceSquared(target.Position, gameObject.Position);
                        // Arrival means being within 10 units (squared 100). PlayerUsedHealth adds
                        // 25 health and PlayerUsedEnergy adds 50 energy. Eaten gives nothing here,
                        // and every arriving glow is destroyed and taken out of the chain.
                        if (distance < Math.Pow(10, 2)) {
                            switch (glowState) {
                                case GlowState.PlayerUsedHealth:
                                    playerController.Health += 25.0f;
                                    break;

                                case GlowState.PlayerUsedEnergy:
                                    playerController.Energy += 50.0f;
                                    break;
                            }
                            Destroy();
                            trail.Chain.Remove(this);
                        } else {
                            currentDirection = Vector2.Normalize(target.Position - gameObject.Position);
                            currentSpeed += 6.0f * time;
                            Move();
                        }
                    }
                    break;

                case GlowState.Home:
                    distance = Vector2.DistanceSquared(home.Position, gameObject.Position);
                    // On arrival home, the director gains glowPower, and the score gains glowPower
                    // times the bonus multiplier when the bonus effect is active. Power 50 with
                    // multiplier 2 scores 100 points, and the long cast drops any fraction.
                    if (distance < 10 * 10) {
                        Destroy();
                        director.GlowPower += glowPower;
                        long points = (long)(glowPower *
                            ((playerController.BonusEffect.Active ? playerController.BonusEffect.BonusMultiplier : 1)));
                        director.Score += points;
                        ++director.Stats.glowzCollected;
                        homeController.QueueScoreForDisplay(points);

                    } else {
                        // The glow is removed from the chain on every frame of the trip home. Its
                        // heading stays as SendHome set it and is not re-aimed each frame.
                        trail.Chain.Remove(this);
                        currentSpeed += 6.0f * time;
                        Move();
                    }
                    break;

                default:
                    // Normal drift: speed is scaled by frame time here, so it is a per-second
                    // speed.
                    currentSpeed = speed * time;
                    currentDirection = direction;

                    if (collectable) {
                        if (playerController.GameObject.Active &&
                            trail.Chain.Count < trail.MaxItemsInChain) {
                                distance = Vector2.DistanceSquared(playerController.GameObject.Position,
                                    gameObject.Position);
                                if (distance < Math.Pow(playerController.PickupRadius, 2)) {
                                    // A glow caught while the home effect is active skips the
                                    // chain and flies straight home.
                                    if (playerController.HomeEffect.Active)
                                        SendHome();
                                    else {
                                        trail.Chain.Add(this);
                                        glowState = GlowState.Chain;
                                        AudioManager.Play(collectSoundInstance);
                                    }
                                } else if (playerController.AttractEffect.Active &&
                                        distance < Math.Pow(playerController.AttractEffect.AttractRadius, 2)) {
                                        glowState = GlowState.Attract;
                                }
                        }

                        // The enemy check runs only if the pickup checks left the glow in Normal.
                        if (glowState == GlowState.Normal)
                            CheckIfNearEnemy();
                    }

                    Move();
                    break;

            }

        }

        //--------------------------------------------------------------------------

        private void Move() {
            // No time scaling happens here; each state decides what currentSpeed means.
            gameObject.Position += currentDirection * currentSpeed;
        }

        /// <summary>
        /// The heading toward home is computed once, at the moment of switching.
        /// </summary>
        private void SendHome() {
            glowState = GlowState.Home;
            currentDirection = Vector2.Normalize(home.Position - gameObject.Position);
        }

        /// <summary>
        /// Look for nearby attracting enemies.
        /// </summary>
        private void CheckIfNearEnemy() {
            // Harvesters pull from their own AttractRange and other grunts from the default
            // radius. Objects without an EnemyGrunt are skipped, and the first enemy in list order
            // that is close enough becomes the target.
            float radius = 0.0f;
            foreach (GameObject enemy in enemyList.Enemies) {
                EnemyGrunt enemyGrunt = enemy.GetComponent<EnemyGrunt>();
                if (enemyGrunt != null) {
                    if (enemyGrunt is EnemyHarvester)
                        radius = (enemyGrunt as EnemyHarvester).AttractRange;
                    else
                        radius = EnemyGrunt.DefaultEnemyAttractRadius;

                    float distance = Vector2.DistanceSquared(enemy.Position, gameObject.Position);
                    if (distance < Math.Pow(radius, 2)) {
                        target = enemyGrunt.GameObject;
                        glowState = GlowState.Eaten;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Sets the course toward home.
        /// </summary>
        public void SetCourseForHome() {
            // Re-aims toward home without changing glowState.
            currentDirection = Vector2.Normalize(home.Position - gameObject.Position);
        }

    }
}
