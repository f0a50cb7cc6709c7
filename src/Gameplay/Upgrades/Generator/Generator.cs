/*
 * Keeps one UnityEvent<int> per Action key, so callers can subscribe to a generator's input or
 * output and fire them by key. InitGenerator creates the dictionary and registers its two
 * callbacks under inputAction and outputAction. It must run before StartListening, StopListening
 * or TriggerEvent, which read the dictionary without a null check. Listeners added later for a key
 * join the same event, and firing a key that has no event does nothing.
 */
using System.Collections.Generic;
using UnityEngine.Events;

namespace Gameplay.Upgrades.Generator
{
    public class Generator
    {
        public enum Action
        {
            INPUT,
            OUTPUT,
            CRITICAL,
        }

        /// <summary>
        /// Stays at the enum's default value, INPUT, unless it is set.
        /// </summary>
        public Action inputAction;
        public Action outputAction = Action.OUTPUT;
        public Action customAction = Action.CRITICAL;
        
        public GeneratorConfig config;
        private Dictionary<Action, GeneratorEvent> _eventDictionary;
        
        private UnityAction<int> _inputEvent;
        private UnityAction<int> _outputEvent;
        
        
        public Generator(GeneratorConfig config)
        {
            this.config = config;
        }


        /// <summary>
        /// If inputAction and outputAction are the same key, both callbacks land on one event, and
        /// each trigger calls both.
        /// </summary>
        public virtual void InitGenerator(UnityAction<int> inputEvent, UnityAction<int> outputEvent)
        {
            _inputEvent = inputEvent;
            _outputEvent = outputEvent;
            InitListeners();
        }

        void InitListeners()
        {
            if (_eventDictionary == null)
                _eventDictionary = new Dictionary<Action, GeneratorEvent>();
            
            StartListening(_inputEvent, inputAction);
            StartListening(_outputEvent, outputAction);

        }
        
        public void StartListening (UnityAction<int> listener, Generator.Action eventName = Action.OUTPUT)
        {
            GeneratorEvent thisEvent;
            if (_eventDictionary.TryGetValue(eventName, out thisEvent)) 
                thisEvent.AddListener (listener);
            else {
                thisEvent = new GeneratorEvent();
                thisEvent.AddListener(listener);
                _eventDictionary.Add(eventName, thisEvent);
            }
        }

        private void StopListening(UnityAction<int> listener, Generator.Action eventName = Action.OUTPUT)
        {
            GeneratorEvent thisEvent;
            
            if (_eventDictionary.TryGetValue(eventName, out thisEvent))
            {
                thisEvent.RemoveListener(listener);
            }
        }
        
        /// <summary>
        /// arg is passed to every listener of that key and defaults to 1.
        /// </summary>
        public virtual void TriggerEvent (Generator.Action eventName, int arg = 1)
        {
            GeneratorEvent thisEvent;
            
            if (_eventDictionary.TryGetValue(eventName, out thisEvent)) 
            {
                thisEvent.Invoke(arg);
            }
        }
    }

    public class GeneratorEvent : UnityEvent<int>
    {
        public GeneratorEvent() {}
    }
}
