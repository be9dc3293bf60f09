/*
 * Timed power-up effects: a base class holds an active flag and a Timer, and each subclass builds
 * that Timer from the duration it is given and adds at most one tuning value. Setting Active to
 * true resets the timer, so re-activating an effect restarts its full duration, and Update
 * advances the timer and clears the flag once it finishes. Subclass constructors must assign
 * timer, because the base class never creates one and Active, TimeRemaining and Update all use it.
 */
using Microsoft.Xna.Framework;

namespace Glowbz
{
    public class PowerupEffect
    {
        protected bool active;
        protected Timer timer;

        /// <summary>
        /// Setting false only clears the flag and leaves the timer where it stopped; the reset
        /// happens before the flag is set.
        /// </summary>
        public bool Active { get { return active; } set { if(value == true) timer.Reset(); active = value; } }
        public float TimeRemaining { get { return timer.Current; } }
        
        /// <summary>
        /// Advances the timer whether or not the effect is active; this method only ever clears the
        /// flag, so an effect turns on only through Active.
        /// </summary>
        public virtual void Update(float time)
        {
            timer.Update(time);
            if(timer.Finished)
            {
                active = false;
            }
        }
    }

    public class SpeedEffect : PowerupEffect
    {
        private float speed = 500;

        public float Speed { get { return speed; } set { speed = value; } }

        public SpeedEffect(float time)
        {
            timer = new Timer(time);
        }
    }

    public class SlowEffect : PowerupEffect
    {
        private float speed = 2.5f;

        public float Speed { get { return speed; } set { speed = value; } }

        public SlowEffect(float time)
        {
            timer = new Timer(time);
        }
    }

    public class AttractEffect : PowerupEffect
    {
        private float attractRadius = 250;

        public float AttractRadius { get { return attractRadius; } set { attractRadius = value; } }

        public AttractEffect(float time)
        {
            timer = new Timer(time);
        }
    }

    public class RepelEffect : PowerupEffect
    {
        private float repelRadius = 100;

        public float RepelRadius { get { return repelRadius; } set { repelRadius = value; } }

        public RepelEffect(float time)
        {
            timer = new Timer(time);
        }
    }

    public class DamageEffect : PowerupEffect
    {
        private float damageModifier = 2;

        public float DamageModifier { get { return damageModifier; } set { damageModifier = value; } }

        public DamageEffect(float time)
        {
            timer = new Timer(time);
        }
    }

    public class HomeEffect : PowerupEffect
    {
        public HomeEffect(float time)
        {
            timer = new Timer(time);
        }
    }

    public class BonusEffect : PowerupEffect
    {
        /// <summary>
        /// Unsigned, so the multiplier cannot be set below zero; it defaults to doubling.
        /// </summary>
        private uint bonusMultiplier = 2;

        public uint BonusMultiplier { get { return bonusMultiplier; } set { bonusMultiplier = value; } }

        public BonusEffect(float time)
        {
            timer = new Timer(time);
        }
    }
}
