#region Using Directives
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
#endregion

namespace Glowbz {
    /// <summary>
    /// This GameComponent handles the player's trail and chain of gathered Glow.
    /// </summary>
    public class Trail : GameComponent {
        #region Fields
        public const int DefaultMaxItemsInChain = 15;
        public const int DefaultPointsPerItemInChain = 5;
        public const int MinimumSeparationDistance = 32;

        int maxItemsInChain;
        int pointsPerItemInChain;

        int trailElementCount;
        int trailElementStep;
        int trailIndex;

        List<Vector2> trail;
        List<Glow> chain;

        GameObject player;
        PlayerController playerController;
        #endregion
        #region Properties

        /// <summary>
        /// Gets and sets the number of items allowed in the chain.
        /// </summary>
        public int MaxItemsInChain {
            get { return maxItemsInChain; }
            set { maxItemsInChain = value; }
        }

        /// <summary>
        /// Gets and sets the number of points awarded per item in the chain.
        /// </summary>
        public int PointsPerItemInChain {
            get { return pointsPerItemInChain; }
            set { pointsPerItemInChain = value; }
        }

        /// <summary>
        /// Gets and sets the chain.
        /// </summary>
        public List<Glow> Chain {
            get { return chain; }
            set { chain = value; }
        }
        #endregion

        //--------------------------------------------------------------------------
		
		/// <summary>
		/// Initializes a new instance of the Trail class.
		/// </summary>
        public Trail() {
            maxItemsInChain = DefaultMaxItemsInChain;
            // The capacity is only a starting size. The limit is enforced where glows join the
            // chain.
            chain = new List<Glow>(MaxItemsInChain);
        }

		//--------------------------------------------------------------------------
		
		/// <summary>
		/// Activates the GameComponent and sets default values.
		/// </summary>
        public override void Start() {
            player = SceneManager.GetGameObject(Template.Player);
            playerController = player.GetComponent<PlayerController>();

            pointsPerItemInChain = DefaultPointsPerItemInChain;

            // Each chain item sits this many trail samples behind the one ahead of it.
            trailElementStep = pointsPerItemInChain;

            // 5 * (15 + 1) = 80 samples, which gives room for every item plus one extra step.
            trailElementCount = trailElementStep * (MaxItemsInChain + 1);

            // On a restart the existing buffer is refilled with the player's current position, so
            // glows do not trail toward old positions.
            if (trail == null) {
                trail = new List<Vector2>(trailElementCount);
                
                for (int i = 0; i < trailElementCount; ++i)
                    trail.Add(player.Position);
            } else {
                for (int i = 0; i < trailElementCount; ++i)
                    trail[i] = player.Position;
                trailIndex = 0;
            }
            
        }

        //--------------------------------------------------------------------------
		
		/// <summary>
		/// Updates the GameComponent.
		/// </summary>
		/// <param name="time">The elapsed game time.</param>
        public override void Update(float time) {
            // Ring buffer with one sample per Update; trailIndex always points at the newest
            // sample.
            ++trailIndex;
            
            if (trailIndex >= trail.Count) {
                trailIndex = 0;
            }
            trail[trailIndex] = player.Position;
        }

        //--------------------------------------------------------------------------

        /// <summary>
        /// Gets the trail position for the glow.
        /// </summary>
        /// <param name="glow">The glow.</param>
        public Vector2 GetTrailPosition(Glow glow) {
            // The +1 puts the first glow one step behind the player instead of on it. A glow not
            // in the chain gets 0 and so the player's position.
            int chainIndex = chain.IndexOf(glow) + 1;

            // Example: trailIndex 3 and the third glow (chainIndex 3) give 3 - 15 = -12, which
            // wraps to 80 - 12 = 68.
            int glowIndex = trailIndex - (chainIndex * DefaultPointsPerItemInChain);

            // This wraps only once, so chainIndex * 5 must not exceed the trail length. With 80
            // samples that allows a chainIndex of up to 16.
            if (glowIndex < 0)
                glowIndex = trail.Count + glowIndex;

            return trail[glowIndex];
        }
    }
}
