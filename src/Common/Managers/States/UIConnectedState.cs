using States;
using UnityEngine;

namespace Common.Managers.States
{
    /// <summary>
    /// A state with its own UI: the connector prefab is copied under the canvas when the state
    /// starts, hidden while the state is frozen and removed when it finishes.
    /// </summary>
    public abstract class UIConnectedState<T> : State where T : UIConnector
    {
        public T connectorPrefab;

        protected T connector;

        public override void StartState(StartParameter parameter)
        {
            base.StartState(parameter);

            connector = Instantiate(connectorPrefab, Manager.Get<CanvasManager>().canvas.transform, false);
            connector.gameObject.SetActive(true);
        }

        public override void FreezeState()
        {
            base.FreezeState();

            connector.gameObject.SetActive(false);
        }

        public override void UnfreezeState()
        {
            base.UnfreezeState();

            connector.gameObject.SetActive(true);
        }

        public override void FinishState()
        {
            base.FinishState();

            Destroy(connector.gameObject);
        }
    }
}
