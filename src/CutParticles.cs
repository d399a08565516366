using UnityEngine;
using System.Collections;

public class CutParticles : MonoBehaviour
{
    public Transform _particlesTransform;
    public ParticleSystem _particleSystem;
    int _poolNumber;

    [SerializeField]
    ParticleSystem.MinMaxGradient _gradient;
    [SerializeField]
    Material _material;

    private void Start()
    {
        Initialize();
    }

    void Initialize()
    {
        _particlesTransform = transform;
        _particleSystem = _particlesTransform.GetComponent<ParticleSystem>();
        _gradient = _particleSystem.main.startColor;
    }

	/// <summary>
	/// Требует пул, чтобы после проигравания он возвратил себя в этот пул
	/// </summary>
	/// <param name="poolNumber">Pool number.</param>
	/// <param name="colorParticles">Color particles.</param>
    public void Spawn(int poolNumber, int colorParticles)
    {
        // Spawn can run before Start on a pooled copy, so references are resolved on first use.
        if (_particlesTransform == null)
        {
            Initialize();
        }

		// Removes particles left over from the previous use of this pooled copy.
		_particleSystem.Stop ();
		_particleSystem.Clear ();

		// colorParticles must be a valid index into _heroColor.
		_material.color=ColorManager.Instance._heroColor [colorParticles];

        _poolNumber = poolNumber;
        StartCoroutine(DespawnCoroutine());
    }

	/// <summary>
	/// Для отложенного возврата в пул
	/// </summary>
	/// <returns>The coroutine.</returns>
    IEnumerator DespawnCoroutine()
    {
        // Waits 1.5 s before returning to the pool, so the burst has to finish within that time.
        yield return new WaitForSeconds(1.5f);
        Despawn();
    }

	/// <summary>
	/// Рецепт возврата в пул
	/// </summary>
    public void Despawn()
    {
        // Freed by pool number first, then parked at (500,500,500) out of view.
        PoolCollection.GetPool(_poolNumber).FreeElement(_particlesTransform);
        _particlesTransform.position = new Vector3(500, 500, 500);
    }
}
