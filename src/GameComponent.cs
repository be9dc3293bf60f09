/*
 * Base for behaviours attached to a game object. Derived classes override the empty Start, Update
 * and Draw hooks, and the lookup helpers forward to the owning object, so gameObject must be
 * assigned before any of them is called.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Glowbz
{
    public class GameComponent
    {
        protected GameObject gameObject;
        protected string name;

        public GameObject GameObject { get { return gameObject; } set { gameObject = value; } }
        public string Name { get { return name; } set { name = value; } }

        public virtual void Start()
        {

        }

        public virtual void Update(float time)
        {

        }

        public virtual void Draw(SpriteBatch sprite)
        {

        }

        public T GetComponent<T>() where T : GameComponent
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponent<T>(string name) where T : GameComponent
        {
            return gameObject.GetComponent<T>(name);
        }

        public T GetComponentInChildren<T>() where T : GameComponent
        {
            return gameObject.GetComponentInChildren<T>();
        }

        public T GetComponentInChildren<T>(string name) where T : GameComponent
        {
            return gameObject.GetComponentInChildren<T>(name);
        }

        /// <summary>
        /// Runs the OnDestroy hook before the owning object is destroyed, so overrides still see a
        /// live object; it removes the whole game object, not only this component.
        /// </summary>
        public void Destroy()
        {
            OnDestroy();
            gameObject.Destroy();
        }

        protected virtual void OnDestroy()
        {
            
        }
    }
}
