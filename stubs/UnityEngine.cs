// Stand-in for the game engine's scripting API (namespace UnityEngine): only the members that src/
// calls, keeping the loaded scene's objects and their state in memory. It renders, plays and times
// nothing. Engine.cs beside it is the engine's own loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    /// <summary>
    /// Object has no overloaded equality in this stub, so a destroyed object still compares unequal
    /// to null, unlike Unity, where a destroyed object equals null.
    /// </summary>
    public class Object {
        public virtual string name { get; set; }

        /// <summary>A copy of the prefab and its components, placed and rotated, in the scene.</summary>
        public static Object Instantiate( Object original , Vector3 position , Quaternion rotation ) {
            var prefab = ( GameObject ) original;
            var copy = new GameObject( prefab.name + "(Clone)" ) { tag = prefab.tag };
            copy.SetActive( prefab.activeSelf );
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.transform.localScale = prefab.transform.localScale;
            foreach ( var component in prefab.components.Where( c => !( c is Transform ) ) ) {
                var clone = ( Component ) component.MemberwiseClone();
                clone.gameObject = copy;
                copy.components.Add( clone );
                if ( clone is MonoBehaviour behaviour ) {
                    behaviour.started = false;
                }
            }
            Engine.Awake( copy );
            return copy;
        }

        /// <summary>Takes the object and its children out of the scene at the end of the frame.</summary>
        public static void Destroy( Object obj ) {
            // A Component passed here is ignored in this stub, unlike Unity, where Destroy removes
            // that component from its object.
            if ( obj is GameObject gameObject ) {
                Engine.Doomed.Add( gameObject );
            }
        }

        public static Object FindObjectOfType( Type type ) {
            return Engine.Live<Component>().FirstOrDefault( type.IsInstanceOfType );
        }
    }

    public class GameObject : Object {
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;

        public GameObject( string name ) {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.Objects.Add( this );
        }

        /// <summary>Active itself and under active parents.</summary>
        public bool activeInHierarchy => activeSelf && ( transform.parent == null || transform.parent.gameObject.activeInHierarchy );

        internal IEnumerable<GameObject> Tree() {
            return new[] { this }.Concat( transform.children.SelectMany( c => c.gameObject.Tree() ) );
        }

        public void SetActive( bool value ) {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new() {
            var component = new T { gameObject = this };
            components.Add( component );
            return component;
        }

        public T GetComponent<T>() {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Any tag string is accepted here and an unknown one gives null, unlike Unity, which
        /// throws for a tag that is not defined.
        /// </summary>
        public static GameObject FindGameObjectWithTag( string tag ) {
            return FindGameObjectsWithTag( tag ).FirstOrDefault();
        }

        public static GameObject[] FindGameObjectsWithTag( string tag ) {
            return Engine.Objects.Where( o => o.activeInHierarchy && o.tag == tag ).ToArray();
        }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() {
            return gameObject.GetComponent<T>();
        }

        /// <summary>This object's and its active children's components; inactive children are skipped.</summary>
        public T[] GetComponentsInChildren<T>() {
            return gameObject.Tree().Where( o => o.activeInHierarchy ).SelectMany( o => o.components.OfType<T>() ).ToArray();
        }
    }

    public class Behaviour : Component {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour {
        internal bool started;

        /// <summary>The engine keeps no clock: the routine runs to its end at once, each wait passing at once.</summary>
        public void StartCoroutine( IEnumerator routine ) {
            while ( routine.MoveNext() ) {
            }
        }
    }

    public class Transform : Component {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform _parent;
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3( 1 , 1 , 1 );

        public Transform parent {
            get => _parent;
            set {
                _parent?.children.Remove( this );
                _parent = value;
                value?.children.Add( this );
            }
        }

        public Transform root => parent == null ? this : parent.root;
    }

    public struct Vector3 {
        public float x, y, z;

        public Vector3( float x , float y , float z ) {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public struct Quaternion {
        public float x, y, z, w;
        public static readonly Quaternion identity = new Quaternion { w = 1 };
    }

    public class TextMesh : Component {
        public string text;
    }

    public class Renderer : Component {
        public Material material;
    }

    public class Material : Object {
        public Texture mainTexture;
    }

    public class Texture : Object {
    }

    public static class RenderSettings {
        public static Material skybox;
    }

    public static class Time {
        public static float timeScale = 1;
    }

    public class WaitForSeconds {
        public WaitForSeconds( float seconds ) {
        }
    }

    [AttributeUsage( AttributeTargets.Field )]
    public class HeaderAttribute : Attribute {
        public HeaderAttribute( string header ) {
        }
    }

    public static class Debug {
        public static void Log( object message ) {
            Console.Error.WriteLine( message );
        }
    }

    /// <summary>Saved preferences, kept in memory for the run.</summary>
    public static class PlayerPrefs {
        private static readonly Dictionary<string, int> _saved = new Dictionary<string, int>();

        public static bool HasKey( string key ) => _saved.ContainsKey( key );
        public static int GetInt( string key ) => _saved.TryGetValue( key , out int value ) ? value : 0;
        public static void SetInt( string key , int value ) => _saved[key] = value;
        public static void DeleteKey( string key ) => _saved.Remove( key );
        public static void Save() {
        }
    }

    public static class AudioListener {
        public static bool pause;
    }

    public enum KeyCode {
        Escape
    }

    /// <summary>A key counts as down and held for the one frame after it is pressed.</summary>
    public static class Input {
        public static bool GetKeyDown( KeyCode key ) => Engine.Keys.Contains( key );
        public static bool GetKey( KeyCode key ) => Engine.Keys.Contains( key );
    }

    public static class Application {
        internal static int next = -1;
        public static int loadedLevel { get; internal set; }
        public static string OpenedURL { get; private set; }
        public static bool HasQuit { get; private set; }

        /// <summary>The scene with this build index replaces the loaded one at the end of the frame.</summary>
        public static void LoadLevel( int index ) {
            next = index;
        }

        /// <summary>
        /// Returns nothing and loads at the end of the frame, the same as LoadLevel, unlike Unity,
        /// where it returns an AsyncOperation and loads in the background.
        /// </summary>
        public static void LoadLevelAsync( int index ) {
            next = index;
        }

        public static void OpenURL( string url ) {
            OpenedURL = url;
            Debug.Log( "open " + url );
        }

        public static void Quit() {
            HasQuit = true;
            Debug.Log( "quit" );
        }
    }
}
