/*
 * Rebuilds, on every update, a list of the scene's active enemy-template objects that carry an
 * EnemyGrunt component.
 */
using System.Collections.Generic;

namespace Glowbz
{
    // Used by enemies to track each other.
    public class EnemyList
        : GameComponent
    {
        public List<GameObject> Enemies
        {
            get { return enemies; }
        }
        private List<GameObject> enemies;
        
        public override void Start()
        {
            // The capacity of 50 only presizes the list; more enemies still fit.
            enemies = new List<GameObject>(50);
        }

        public override void Update(float time)
        {
            // Cleared first, so objects destroyed or deactivated since the last update drop out.
            enemies.Clear();
            for (int i = 0; i < SceneManager.GameObjects.Count; i++)
            {
                GameObject obj = SceneManager.GameObjects[i];
                if (obj.Active && Core.IsTemplateEnemyType(obj.Template))
                {
                    EnemyGrunt script = obj.GetComponent<EnemyGrunt>();
                    if (script != null)
                        enemies.Add(obj);
                }
            }
        }
    }
}
