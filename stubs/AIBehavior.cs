// Stand-in for the AI kit (namespace AIBehavior): an NPC's health and its patrol state, kept as set.
// It moves, sees and fights nothing.
using UnityEngine;

namespace AIBehavior {
    public class AIBehaviors : MonoBehaviour {
        public float health = 100;

        /// <summary>A state is a component on the NPC, so each copy of a prefab has its own.</summary>
        public T GetState<T>() where T : Component {
            return GetComponent<T>();
        }
    }

    public class PatrolState : MonoBehaviour {
        /// <summary>The route given: a group whose children are the waypoints.</summary>
        public Transform patrolPoints;

        public void SetPatrolPoints( Transform points ) {
            patrolPoints = points;
        }
    }
}
