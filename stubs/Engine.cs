// Stand-in for the game engine's own loop, which the scripts never call: it keeps the loaded scene,
// loads a scene by its build index, runs Awake, Start, Update and OnGUI on active objects, and hands
// a player's keys and button clicks to the scripts. The example (example/) drives it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public static class Engine {
        /// <summary>The scenes in build order; each builds its objects when it loads.</summary>
        public static readonly List<Action> Scenes = new List<Action>();
        /// <summary>Keys pressed for the next frame.</summary>
        public static readonly HashSet<KeyCode> Keys = new HashSet<KeyCode>();
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<GameObject> Doomed = new List<GameObject>();

        /// <summary>Drops the loaded scene's objects, builds the scene and wakes its scripts.</summary>
        public static void Load( int index ) {
            Objects.Clear();
            Doomed.Clear();
            Application.loadedLevel = index;
            Scenes[index]();
            foreach ( var gameObject in Objects.ToList() ) {
                Awake( gameObject );
            }
        }

        /// <summary>A prefab is not in the scene.</summary>
        public static GameObject Prefab( GameObject gameObject ) {
            Objects.Remove( gameObject );
            return gameObject;
        }

        /// <summary>One frame; true when it ended by loading a scene.</summary>
        public static bool Frame() {
            var scripts = Live<MonoBehaviour>().ToList();
            foreach ( var script in scripts.Where( s => s.enabled && !s.started ) ) {
                script.started = true;
                Send( script , "Start" );
            }
            foreach ( var method in new[] { "Update" , "OnGUI" } ) {
                foreach ( var script in scripts.Where( s => s.enabled && s.gameObject.activeInHierarchy ) ) {
                    Send( script , method );
                }
            }
            foreach ( var gameObject in Doomed.SelectMany( d => d.Tree() ).ToList() ) {
                gameObject.transform.parent = null;
                Objects.Remove( gameObject );
            }
            Doomed.Clear();
            Keys.Clear();
            int next = Application.next;
            Application.next = -1;
            if ( next >= 0 ) {
                Load( next );
            }
            return next >= 0;
        }

        /// <summary>
        /// A click on a button: the handler method of that name on the scene's scripts (its result
        /// given back), or else the message OnClick to the active button object of that name, unless
        /// its UIButton is disabled. False when nothing takes the click.
        /// </summary>
        public static object Click( string name ) {
            foreach ( var script in Live<MonoBehaviour>() ) {
                var handler = script.GetType().GetMethod( name , BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly , Type.EmptyTypes );
                if ( handler != null ) {
                    try {
                        return handler.Invoke( script , null ) ?? true;
                    } catch ( TargetInvocationException e ) {
                        Debug.Log( e.InnerException );
                        return true;
                    }
                }
            }
            var button = Objects.FirstOrDefault( o => o.activeInHierarchy && o.name == name && o.GetComponent<UIButton>()?.isEnabled != false );
            button?.components.OfType<MonoBehaviour>().ToList().ForEach( s => Send( s , "OnClick" ) );
            return button != null;
        }

        /// <summary>The components of type T on the scene's active objects.</summary>
        internal static IEnumerable<T> Live<T>() {
            return Objects.Where( o => o.activeInHierarchy ).SelectMany( o => o.components.OfType<T>() );
        }

        internal static void Awake( GameObject gameObject ) {
            foreach ( var script in gameObject.components.OfType<MonoBehaviour>().ToList() ) {
                Send( script , "Awake" );
            }
        }

        /// <summary>An exception from one script is logged and the frame goes on.</summary>
        private static void Send( MonoBehaviour script , string method ) {
            try {
                script.GetType().GetMethod( method , BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance , Type.EmptyTypes )?.Invoke( script , null );
            } catch ( TargetInvocationException e ) {
                Debug.Log( e.InnerException );
            }
        }
    }
}
