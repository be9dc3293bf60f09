/*
 * Adds nothing to the grunt spawner; hunters are spawned with the inherited behaviour.
 */
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Glowbz
{
	public class EnemyHunterSpawner : EnemyGruntSpawner
	{
	}
}
