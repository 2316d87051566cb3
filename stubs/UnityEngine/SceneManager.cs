// Stands in for the Unity engine: the loaded scene, and the host's call that runs one frame of it.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static string sceneName = "";
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(float due, MonoBehaviour target, string method)> invokes = new List<(float, MonoBehaviour, string)>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        public static void LoadScene(string sceneName)
        {
            // Only records the name and empties the scene; Unity would load the named scene's
            // saved objects.
            SceneManager.sceneName = sceneName;
            objects.Clear();
            invokes.Clear();
            touching.Clear();
        }

        internal static IEnumerable<Collider> Colliders() => objects.SelectMany(o => o.components.OfType<Collider>());

        static List<MonoBehaviour> Behaviours() => objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        public static void Frame()
        {
            foreach (var behaviour in Behaviours().Where(b => !b.started))
            {
                behaviour.started = true;
                // Only Start is sent; Unity also calls Awake and OnEnable when objects are
                // created.
                behaviour.Send("Start");
            }
            var colliders = Colliders().Where(c => c.enabled).ToList();
            var now = new HashSet<(Collider, Collider)>();
            foreach (var a in colliders.OfType<CharacterController>())
            {
                foreach (var b in colliders.Where(b => b != a && a.Touches(b) && !now.Contains((b, a))))
                {
                    now.Add((a, b));
                }
            }
            var entered = now.Except(touching).ToList();
            var left = touching.Except(now).ToList();
            touching = now;
            entered.ForEach(pair => Contact(pair, "Enter"));
            left.ForEach(pair => Contact(pair, "Exit"));
            Behaviours().ForEach(b => b.Send("Update"));
            Time.time += Time.deltaTime;
            foreach (var due in invokes.Where(i => i.due <= Time.time).ToList())
            {
                invokes.Remove(due);
                due.target.Send(due.method);
            }
            Input.EndFrame();
        }

        // OnTrigger… when one of the two is a trigger, else OnCollision…, to the behaviours on both objects.
        static void Contact((Collider a, Collider b) pair, string phase)
        {
            bool trigger = pair.a.isTrigger || pair.b.isTrigger;
            foreach (var (self, other) in new[] { pair, (pair.b, pair.a) })
            {
                foreach (var behaviour in self.gameObject.components.OfType<MonoBehaviour>().ToList())
                {
                    behaviour.Send((trigger ? "OnTrigger" : "OnCollision") + phase, trigger ? other : new Collision { gameObject = other.gameObject });
                }
            }
        }
    }
}
