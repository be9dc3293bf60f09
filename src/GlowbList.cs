/*
 * Rebuilds a list on every update of the active objects tagged Glowb, for other components to
 * read. The list is created in Start, so it is null before Start runs.
 */
using System.Collections.Generic;

namespace Glowbz
{
    // Used by enemies to find the glowbz.
    public class GlowbList
        : GameComponent
    {
        public List<GameObject> Glowbz
        {
            get { return glowbz; }
        }
        private List<GameObject> glowbz;
        
        public override void Start()
        {
            glowbz = new List<GameObject>(50);
        }

        public override void Update(float time)
        {
            glowbz.Clear();
            for (int i = 0; i < SceneManager.GameObjects.Count; i++)
            {
                GameObject obj = SceneManager.GameObjects[i];
                if (obj.Active && obj.Template == Template.Glowb)
                    glowbz.Add(obj);
            }
        }
    }
}
