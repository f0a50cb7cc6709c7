/*
 * Drives the Animator bool "Blocked" from GeneratorManager events: it is set true when any
 * generator becomes blocked and false when all become unblocked. Handlers are attached in Awake
 * and removed in OnDestroy; without a GeneratorManager nothing is subscribed.
 */
using Common.Managers;
using UnityEngine;

public class IncomeBlockedVisualization : MonoBehaviour
{
    private Animator _animator;
    private GeneratorManager _generatorManager;

    /// <summary>
    /// Hashed once and shared by all instances, so SetBool gets an id instead of a string on each
    /// event.
    /// </summary>
    private static int blockedKey = Animator.StringToHash("Blocked");
    
    private void Awake()
    {
        _animator = GetComponent<Animator>();
        _generatorManager = Manager.Get<GeneratorManager>();

        if (_generatorManager != null)
        {
            _generatorManager.OnAnyGeneratorBecomeBlocked += OnAnyGeneratorBecomeBlocked;
            _generatorManager.OnEveryGeneratorsBecomeUnblocked += OnEveryGeneratorsBecomeUnblocked;
        }
    }

    private void OnDestroy()
    {
        if (_generatorManager != null)
        {
            _generatorManager.OnAnyGeneratorBecomeBlocked -= OnAnyGeneratorBecomeBlocked;
            _generatorManager.OnEveryGeneratorsBecomeUnblocked -= OnEveryGeneratorsBecomeUnblocked;
        }
    }

    /// <summary>
    /// The ContextMenu entries let both animation states be tried from the inspector without real
    /// generator events.
    /// </summary>
    [ContextMenu("OnAnyGeneratorBecomeBlocked")]
    void OnAnyGeneratorBecomeBlocked()
    {
        TriggerAnimation(true);
    }

    [ContextMenu("OnEveryGeneratorsBecomeUnblocked")]
    private void OnEveryGeneratorsBecomeUnblocked()
    {
        TriggerAnimation(false);
    }

    private void TriggerAnimation(bool blocked)
    {
        // An object without an Animator simply ignores the events.
        if( _animator != null)
            _animator.SetBool(blockedKey, blocked);
    }
}
