/*
 * Checks the state machine and the manager framework with probe types. The probe states count each
 * lifecycle call they receive. The probe managers record their Init order in a shared list, and
 * one declares a dependency on the other. A third manager type is never added, so lookups for it
 * find nothing.
 */
using System;
using System.Collections.Generic;
using Common.Managers;
using Common.Managers.States;
using Example;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class FrameworkTests : GameTest
    {
        public class ProbeState : State
        {
            public int starts, updates, freezes, unfreezes, finishes;

            public override void StartState(StartParameter parameter) { starts++; }
            public override void UpdateState() { updates++; }
            public override void FreezeState() { freezes++; }
            public override void UnfreezeState() { unfreezes++; }
            public override void FinishState() { finishes++; }
        }

        public class OtherProbeState : ProbeState
        {
        }

        /// <summary>
        /// The list is static and shared by every test, so the test clears it before adding the
        /// probe managers.
        /// </summary>
        private static readonly List<string> initOrder = new List<string>();

        public class BaseProbeManager : Manager
        {
            public override void Init() { initOrder.Add("base"); }
        }

        public class DependentProbeManager : Manager
        {
            public override Type[] GetDependencies() { return new[] { typeof(BaseProbeManager) }; }
            public override void Init() { initOrder.Add("dependent"); }
        }

        public class AbsentManager : Manager
        {
        }

        [Fact]
        public void StatesStackPushFreezesPopUnfreezesSetFinishesAllAndOnlyTheTopUpdates()
        {
            Start();
            StateMachineManager states = Get<StateMachineManager>();
            states.SetState<ProbeState>();
            states.PushState<OtherProbeState>();
            ProbeState below = states.GetComponent<ProbeState>();
            ProbeState top = (ProbeState)states.currentState;
            Player.Play(0.5f);

            // Pushing freezes the state below and stops its updates; only the top state is
            // updated.
            Assert.Equal(1, below.freezes);
            Assert.Equal(0, below.updates);
            Assert.True(top.updates > 0);

            // Popping finishes the top state and unfreezes the one below, which then updates
            // again.
            states.PopState();
            Player.Play(0.5f);
            Assert.Same(below, states.currentState);
            Assert.Equal(1, top.finishes);
            Assert.Equal(1, below.unfreezes);
            Assert.True(below.updates > 0);

            // The same component is reused for each push and set. Its starts run 1 (first push), 2
            // (this push) and 3 (the set), and its finishes run 1 (pop) and 2 (the set). SetState
            // finishes every stacked state before starting the new one.
            states.PushState<OtherProbeState>();
            states.SetState<OtherProbeState>();
            Assert.Equal(1, below.finishes);
            Assert.Equal(2, top.finishes);
            Assert.Equal(3, top.starts);
            states.PopState();
            // Popping the only state leaves no current state.
            Assert.Null(states.currentState);
        }

        [Fact]
        public void ManagersInitOnceDependenciesFirstAndGetAnswersNullWhenAbsent()
        {
            Start();
            initOrder.Clear();
            GameObject holder = new GameObject("ProbeManagers");
            // The holder stays inactive while both components are added, so neither starts before
            // the other exists.
            holder.SetActive(false);
            holder.AddComponent<DependentProbeManager>();
            holder.AddComponent<BaseProbeManager>();
            holder.SetActive(true);

            Assert.NotNull(Manager.Get<DependentProbeManager>());
            Assert.NotNull(Manager.Get<BaseProbeManager>());
            Player.Play(0.1f);
            // The dependent manager was added first, yet the base manager's Init runs first
            // because of GetDependencies.
            Assert.Equal(new[] { "base", "dependent" }, initOrder);

            // A manager that was never added gives null from Get and false from Contains.
            Assert.Null(Manager.Get<AbsentManager>());
            Assert.False(Manager.Contains<AbsentManager>());
        }
    }
}
