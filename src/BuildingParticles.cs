/*
 * Spawns the particle prefab as a child in Awake and plays it at once; Play can be called again
 * later and does nothing if the prefab had no ParticleSystem.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BuildingParticles : MonoBehaviour {

    [SerializeField]
    private GameObject _particlesPrefab;

    private ParticleSystem _particleSystem;

    void Awake() {
        GameObject go = Instantiate(_particlesPrefab, transform, false);
        
        _particleSystem = go.GetComponent<ParticleSystem>();
        
        Play();
    }

    public void Play() {
        if (_particleSystem != null) {
            _particleSystem.Play();
        }
    }
}
