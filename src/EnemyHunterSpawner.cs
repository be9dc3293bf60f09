using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Xact;

namespace Glowbz
{
	public class EnemyHunterSpawner : EnemyGruntSpawner
	{
	}
}
