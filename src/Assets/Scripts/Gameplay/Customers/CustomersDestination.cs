/*
 * Marks a point that customers walk to. It registers itself with the customers controller while
 * alive and reports the assigned transform's position, or its own position when none is assigned.
 */
using Gameplay.Customers;
using UnityEngine;

namespace Assets.Scripts.Gameplay.Customers {
    public class CustomersDestination : MonoBehaviour {
        [SerializeField] 
        private Transform customerDestination;
        
        public Vector3 GetDestinationPoint() {
            if (customerDestination != null) {
                return customerDestination.position;
            }
            return transform.position;
        }
    
        private void Awake() {
            CustomersController.get.RegisterDestinationPoint(this);
        }

        /// <summary>
        /// The null check covers the controller being destroyed first, for example during scene
        /// teardown.
        /// </summary>
        private void OnDestroy() {
            if (CustomersController.get != null) {
                CustomersController.get.UnregisterDestinationPoint(this);
            }
        }
    }
}
