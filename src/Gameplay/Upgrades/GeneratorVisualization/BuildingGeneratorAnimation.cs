/*
 * Mirrors a building generator's blocked state in its visuals. On Awake it subscribes to the
 * sibling BuildingGeneratorVisualization's block and unblock callbacks, and it unsubscribes on
 * destroy. The callbacks set the child Animator's Blocked flag and stop or resume the child
 * particle system.
 */
using UnityEngine;

namespace Gameplay.Upgrades.GeneratorVisualization
{
	[RequireComponent(typeof(BuildingGeneratorVisualization))]
	public class BuildingGeneratorAnimation : MonoBehaviour
	{
		/// <summary>
		/// Hashed once per type, so SetBool avoids a string lookup on each call.
		/// </summary>
		static int blockedKey = Animator.StringToHash("Blocked");
		private Animator animator;
		private ParticleSystem particleSystem;
		private BuildingGeneratorVisualization buildingGeneratorVisualization;

		void Awake()
		{
			animator = GetComponentInChildren<Animator>();
			particleSystem = GetComponentInChildren<ParticleSystem>();
			buildingGeneratorVisualization = GetComponent<BuildingGeneratorVisualization>();
			buildingGeneratorVisualization.RegisterAnimationActions(OnBlock, OnUnblock);
		}

		void OnDestroy()
		{
			if (buildingGeneratorVisualization != null)
			{
				buildingGeneratorVisualization.UnregisterAnimationActions(OnBlock, OnUnblock);
			}
		}

		public void OnBlock()
		{
			if (animator != null)
			{
				animator.SetBool(blockedKey, true);
			}

			if (particleSystem != null)
			{
				particleSystem.Stop();
			}
		}

		public void OnUnblock()
		{
			if (animator != null)
			{
				animator.SetBool(blockedKey, false);
			}

			if (particleSystem != null)
			{
				particleSystem.Play();
			}
		}
	}
}
