/*
 * Holds an explosion colour that must be set before Start. Start runs the base setup and then
 * loads the texture Core gives for that colour, so a later change to Color keeps the old texture.
 */
using Microsoft.Xna.Framework.Graphics;

namespace Glowbz
{
    // A burst of particles in the colour of the explosion.
    public class ExplosionParticleSystem
        : HitEffectParticleSystem
    {
        public ExplosionParticleColor Color
        {
            get { return color; }
            set { color = value; }
        }
        private ExplosionParticleColor color;

        public override void Start()
        {
            base.Start();
            texture = Engine.Load<Texture2D>(Core.GetExplosionParticleFilename(color));
        }
    }
}
