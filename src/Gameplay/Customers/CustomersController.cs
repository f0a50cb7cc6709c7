/*
 * Pools and schedules customer agents that walk from an entrance to registered destination points
 * chosen at random. Destination points register themselves, and agents register through
 * RegisterAgent. Start caches the entrance and shop manager, then spawns up to five customers half
 * a second apart per round, pausing customersSpawnDelay between rounds. Each customer runs a
 * chained callback sequence of three visits and waits, then walks back and is disabled, which
 * frees it for reuse. A soft reset from the shop disables every pooled customer.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Gameplay.Customers;
using Common.Managers;
using Managers;
using BrarimexCommon;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Gameplay.Customers {
    public class CustomersController : MonoBehaviourSingleton<CustomersController> {
        public float customersSpawnDelay = 5f;
        public float customersWorkTime = 5f;
        public int customersCountPerDestination = 5;
        public CustomerAgentLogic customerPrefab;
        public List<CustomerAgentLogic> customersInstances = new List<CustomerAgentLogic>();
        public Material[] customerSharedMaterials; 
        
        private ShopManager _shopManager;
        private Vector3 _entrance;
        private WaitForSeconds _customerWait;

        private readonly List<CustomerAgentLogic> _activeAgents = new List<CustomerAgentLogic>();
        private readonly List<CustomersDestination> _destinationPoints = new List<CustomersDestination>(9);

        /// <summary>
        /// For example, 5 per destination with 4 registered points caps customers at 20; with no
        /// points the cap is 0.
        /// </summary>
        private int MaxCustomersForCurrentStatus => customersCountPerDestination * _destinationPoints.Count;


        public void RegisterDestinationPoint(CustomersDestination customersDestination) {
            if (!_destinationPoints.Contains(customersDestination)) {
                _destinationPoints.Add(customersDestination);
            }
        }

        public void UnregisterDestinationPoint(CustomersDestination customersDestination) {
            if (_destinationPoints.Contains(customersDestination)) {
                _destinationPoints.Remove(customersDestination);
            }
        }

        public void RegisterAgent(CustomerAgentLogic agent) {
            if (!_activeAgents.Contains(agent)) {
                _activeAgents.Add(agent);
            }
        }

        public void UnregisterAgent(CustomerAgentLogic agent) {
            if (_activeAgents.Contains(agent)) {
                _activeAgents.Remove(agent);
            }
        }

        /// <summary>
        /// This coroutine never exits on its own; it ends only when the object is deactivated or
        /// destroyed.
        /// </summary>
        private IEnumerator Start() {
            SetupController();

            yield return new WaitForSeconds(0.1f); //weird shit that happens when we set stuff up too early.

            _shopManager.onSoftReset += OnSoftReset;

            WaitForSeconds spawnDelay = new WaitForSeconds(customersSpawnDelay);
            WaitForSeconds spawnInterval = new WaitForSeconds(0.5f);

            yield return spawnDelay;

            while (true) {
                int customersPerRound = 5; 
                
                for (int i = 0; i < customersPerRound; i++) {
                    // A round stops while at most one destination is registered, so spawning needs
                    // at least two points.
                    if (_destinationPoints.Count <= 1) {
                        break;
                    }
                    
                    // Counts only agents registered through RegisterAgent, not every pooled
                    // instance.
                    if (_activeAgents.Count >= MaxCustomersForCurrentStatus) {
                        break;
                    }

                    SpawnCustomers(1);

                    yield return spawnInterval;
                }

                // Whether the round filled or broke off early, the full spawn delay passes before
                // the next round.
                yield return spawnDelay;
            }
        }

        private void OnDestroy() {
            if (_shopManager != null) {
                _shopManager.onSoftReset -= OnSoftReset;
            }
        }

        private void SetupController() {
            _entrance = Manager.Get<IntrudersManager>().GetRandomMineShaft().position;
            _shopManager = Manager.Get<ShopManager>();
        }

        private void SpawnCustomers(int count) {
            for (int i = 0; i < count; i++) {
                CustomerAgentLogic customer = GetCustomer();

                if (customer == null) {
                    return;
                }

                SetupCustomerSequence(customer);
            }
        }

        private void SetupCustomerSequence(CustomerAgentLogic customer) {
            // Created lazily once, so changes to customersWorkTime after the first spawn are not
            // picked up.
            if (_customerWait == null) {
                _customerWait = new WaitForSeconds(customersWorkTime);
            }

            customer.EnableAgent(_entrance);

            Material customerMaterial = GetRandomCustomerMatierial(); 
            
            if (customerMaterial != null) {
                customer.SetSharedMaterial(customerMaterial);    
            }

            // Each callback starts the next leg. The customer visits three random destinations,
            // possibly the same one more than once, and waits customersWorkTime after each. It
            // then returns to the entrance and is disabled there.
            customer.GoToDestination(GetRandomDestination(), () => {
                    customer.Wait(_customerWait, () => {
                        customer.GoToDestination(GetRandomDestination(), () => {
                            customer.Wait(_customerWait, () => {
                                customer.GoToDestination(GetRandomDestination(), () => {
                                    customer.Wait(_customerWait, () => {
                                        customer.GoToDestination(_entrance, () => {
                                                customer.DisableAgent(_entrance);
                                        });
                                    });
                                });
                            });
                        });
                    });
                });
        }

        /// <summary>
        /// Reuses the first free pooled instance. A new one is instantiated only when none is free
        /// and the pool is below the cap; otherwise this returns null and SpawnCustomers stops.
        /// </summary>
        private CustomerAgentLogic GetCustomer() {
            foreach (var customer in customersInstances) {
                if (customer.IsFree()) {
                    return customer;
                }
            }

            if (customersInstances.Count < MaxCustomersForCurrentStatus) {
                return SpawnCustomerAgent();
            }

            return null;
        }

        private CustomerAgentLogic SpawnCustomerAgent() {
            CustomerAgentLogic newCustomer = Instantiate(customerPrefab);
            // Parented under the controller, keeping the prefab's local transform values.
            newCustomer.transform.SetParent(transform, false);

            customersInstances.Add(newCustomer);

            return newCustomer;
        }

        private Vector3 GetRandomDestination() {
            // With no destinations registered, the customer is sent back to the entrance.
            if (_destinationPoints.Count == 0) {
                return _entrance;
            }

            return _destinationPoints[Random.Range(0, _destinationPoints.Count)].GetDestinationPoint();
        }

        private Material GetRandomCustomerMatierial() {
            if (customerSharedMaterials.IsNullOrEmpty()) {
                return null;
            }

            return customerSharedMaterials[Random.Range(0, customerSharedMaterials.Length)];
        }

        /// <summary>
        /// Disables every pooled instance at the entrance, whether free or busy.
        /// </summary>
        private void OnSoftReset() {
            foreach (CustomerAgentLogic instance in customersInstances) {
                instance.DisableAgent(_entrance);
            }
        }
    }
}
