/*
 * Turns a heading by a fixed arc at a constant rate over a time window that starts after a delay,
 * and converts the angle to a unit direction vector on every Update.
 */
using System;
using Microsoft.Xna.Framework;

namespace Glowbz
{
    public class Steering
    {
        private float arc, length, step, angle;
        private float currentTime = 0f, initialDelay;
        private Vector2 direction;

        public float Angle { get { return angle; } set { angle = value; } }
        public Vector2 Direction { get { return direction; } set { direction = value; } }
        public bool Finished { get { return currentTime >= initialDelay + length; } }

        public Steering()
        {
            
        }

        public void Reset(float initialDelay, float arc, float length)
        {
            this.arc = MathHelper.ToRadians(arc);
            this.length = length;
            this.initialDelay = initialDelay;
            currentTime = 0f;
            // Rate in radians per unit time: an arc of 90 over length 2 gives about 0.785, turning
            // a full quarter across the window. Angle is not reset, so the arc is relative to the
            // current heading.
            step = this.arc / length;
        }

        public Vector2 Update(double time)
        {
            currentTime += (float)time;

            if (currentTime >= initialDelay && currentTime < initialDelay + length)
            {
                angle += (step * (float)time);
            }

            direction = new Vector2((float)Math.Cos(angle), (float)Math.Sin(angle));

            return direction;
        }

        public Steering CreateCopy()
        {
            return MemberwiseClone() as Steering;
        }
    }
}
