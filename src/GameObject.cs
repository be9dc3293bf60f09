/*
 * Scene graph node: each object holds an ordered list of components and a list of child objects.
 * Start, Update, Hide, Show, Activate and Destroy recurse through that tree, while Draw covers
 * only the object's own components. Update starts an object lazily on its first call and then
 * updates its own components before its children, as long as it is active. Parent and root links
 * are set when a child is added, and component lookups search either this object alone or the
 * subtree depth first.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Glowbz
{
    /// <summary>
    /// The debugger shows each object by its template.
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("{template}")]
    public class GameObject
    {
        /// <summary>
        /// Activate clears started, so Update runs Start again on the next frame.
        /// </summary>
        protected bool active = true, visible = true, started = false, persistent = false;
        private bool ignorePause = false;
        protected List<GameObject> gameObjects;
        protected List<GameComponent> components;
        protected GameObject parent, root;
        protected string name;
        protected Template template;
        /// <summary>
        /// GetTotalParentOffset treats this public field as an offset from the parent.
        /// </summary>
        public Vector2 Position;

        public bool Active { get { return active; } set { active = value; } }
        public bool Visible { get { return visible; } set { visible = value; } }
        public bool Started { get { return started; } set { started = value; } }
        public bool Persistent { get { return persistent; } set { persistent = value; } }
        public bool IgnorePause { get { return ignorePause; } set { ignorePause = value; } }
        public GameObject Parent { get { return parent; } }
        public GameObject Root { get { return root; } }

        public string Name { get { return name; } set { name = value; } }
        public Template Template { get { return template; } set { template = value; } }
        public List<GameObject> GameObjects { get { return gameObjects; } }

        public GameObject(Template template)
        {
            this.template = template;
            gameObjects = new List<GameObject>();
            components = new List<GameComponent>();
        }

        public GameObject(Template template, Vector2 position) : this(template)
        {
            Position = position;
        }

        /// <summary>
        /// Components start in the order they were added, then the children's subtrees start, and
        /// started is set only after the whole subtree has started.
        /// </summary>
        public void Start()
        {
            foreach (GameComponent component in components)
            {
                component.Start();
            }

            foreach (GameObject gameObject in gameObjects)
            {
                gameObject.Start();
            }

            started = true;
        }

        public void Update(float time)
        {
            // An object added mid-game is started on its first Update, before any of its
            // components update.
            if (!started)
            {
                Start();
                started = true;
            }

            if (active)
            {
                foreach (GameComponent component in components)
                {
                    component.Update(time);
                    // When a component sets the abort flag, this object returns at once, skipping
                    // its remaining components and all of its children for this update.
                    if (SceneManager.AbortUpdate)
                    {
                        return;
                    }
                }
                
                foreach (GameObject gameObject in gameObjects)
                {
                    gameObject.Update(time);
                }
            }
        }

        /// <summary>
        /// Children are not drawn here; only this object's components are drawn, and only while it
        /// is active and visible.
        /// </summary>
        public void Draw(SpriteBatch sprite)
        {
            if(active && visible && sprite != null)
            {
                foreach(GameComponent component in components)
                {
                    component.Draw(sprite);
                }
            }
        }

        /// <summary>
        /// Resets the flags for reuse across the subtree, including persistent and ignorePause, and
        /// clears started so Start runs again on the next Update.
        /// </summary>
        public void Activate()
        {
            active = true;
            visible = true;
            started = false;
            persistent = false;
            ignorePause = false;

            foreach(GameObject gameObject in gameObjects)
            {
                gameObject.Activate();
            }
        }

        /// <summary>
        /// The child's root becomes this object's root, or this object itself when it has none, and
        /// SetRoot then copies that root to every descendant already under the child. For example,
        /// adding C to B, whose root is A, sets C and everything below C to root A.
        /// </summary>
        public void AddGameObject(GameObject gameObject)
        {
            gameObjects.Add(gameObject);
            gameObject.parent = this;
            
            if(root != null)
            {
                gameObject.root = root;
            }
            else
            {
                gameObject.root = this;
            }
            gameObject.SetRoot(gameObject.root);
        }

        private void SetRoot(GameObject newRoot)
        {
            foreach (GameObject gameObject in gameObjects)
            {
                gameObject.root = newRoot;
                gameObject.SetRoot(newRoot);
            }
        }

        /// <summary>
        /// Removes the child from the list and clears the child's own parent and root links.
        /// </summary>
        public void RemoveGameObject(GameObject gameObject)
        {
            gameObjects.Remove(gameObject);
            gameObject.parent = gameObject.root = null;
        }

        public void AddComponent(GameComponent component)
        {
            components.Add(component);
            component.GameObject = this;
        }

        /// <summary>
        /// Returns the first component in add order that is a T, subclasses included, or null.
        /// </summary>
        public T GetComponent<T>() where T : GameComponent
        {
            foreach (GameComponent component in components)
            {
                if(component is T)
                {
                    return component as T;
                }
            }

            return null;
        }

        public T GetComponent<T>(string name) where T : GameComponent
        {
            foreach (GameComponent component in components)
            {
                if (component is T && component.Name == name)
                {
                    return component as T;
                }
            }

            return null;
        }

        /// <summary>
        /// Depth-first search that checks this object, then each child subtree in order, and stops
        /// at the first match.
        /// </summary>
        public T GetComponentInChildren<T>() where T : GameComponent
        {
            GameComponent component = GetComponent<T>();

            if (component == null)
            {
                foreach (GameObject gameObject in gameObjects)
                {
                    component = gameObject.GetComponentInChildren<T>();
                    if (component != null) break;
                }
            }

            return component as T;
        }

        public T GetComponentInChildren<T>(string name) where T : GameComponent
        {
            GameComponent component = GetComponent<T>(name);

            if (component == null)
            {
                foreach (GameObject gameObject in gameObjects)
                {
                    component = gameObject.GetComponentInChildren<T>(name);
                    if (component != null) break;
                }
            }

            return component as T;
        }

        /// <summary>
        /// Only objects whose template matches are asked for a T, but the search still descends
        /// through non-matching objects to their children.
        /// </summary>
        public T GetComponentInChildren<T>(Template template) where T : GameComponent
        {
            GameComponent component = null;
            if (Template == template)
            {
                component = GetComponent<T>();
            }

            if (component == null)
            {
                foreach (GameObject gameObject in gameObjects)
                {
                    component = gameObject.GetComponentInChildren<T>(template);
                    if (component != null) break;
                }
            }

            return component as T;
        }

        /// <summary>
        /// Searches direct children only and returns the first whose template matches, or null.
        /// </summary>
        public GameObject GetChildGameObject(Template template)
        {
            foreach (GameObject gameObject in gameObjects)
            {
                if (gameObject.Template == template)
                {
                    return gameObject;
                }
            }

            return null;
        }

        public GameObject GetChildGameObject(string name)
        {
            foreach (GameObject gameObject in gameObjects)
            {
                if (gameObject.Name == name)
                {
                    return gameObject;
                }
            }

            return null;
        }

        public void RemoveComponent(GameComponent component)
        {
            components.Remove(component);
            component.GameObject = null;
        }

        /// <summary>
        /// Removes only the first component with that name, and no match leaves the list unchanged.
        /// </summary>
        public void RemoveComponent(string name)
        {
            GameComponent component = null;
            foreach (GameComponent c in components)
            {
                if (c.Name == name)
                {
                    component = c;
                    break;
                }
            }

            if (component != null)
            {
                components.Remove(component);
                component.GameObject = null;
            }
        }

        /// <summary>
        /// Sums the Position of every ancestor. For example, a parent at (100,50) whose own parent
        /// is a root at (10,10) gives (110,60), which added to this object's Position places it in
        /// the root's frame.
        /// </summary>
        public Vector2 GetTotalParentOffset()
        {
            GameObject currentParent = parent;
            Vector2 totalOffset = Vector2.Zero;

            while(currentParent != null)
            {
                totalOffset += currentParent.Position;
                currentParent = currentParent.Parent;
            }

            return totalOffset;
        }

        public void Hide()
        {
            visible = false;
            foreach(GameObject gameObject in gameObjects)
            {
                gameObject.Hide();
            }
        }

        public void Show()
        {
            visible = true;
            foreach(GameObject gameObject in gameObjects)
            {
                gameObject.Show();
            }
        }

        /// <summary>
        /// Marks the whole subtree inactive and invisible without removing anything from its
        /// parent's list.
        /// </summary>
        public void Destroy()
        {
            active = false;
            visible = false;
            foreach (GameObject gameObject in gameObjects)
            {
                gameObject.Destroy();
            }
        }
    }
}
