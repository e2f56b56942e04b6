/*
 * Emits NumberCircles rings of particles one after another, each spaced evenly at MinRadius around
 * Center and moving outward at Speed. Init must run before Emit, which starts the coroutine; one
 * second after the last ring the coroutine destroys the game object, and OnDestroy then calls
 * ToolLight.UnloadtlPrefab.
 */
using UnityEngine;
using System.Collections;

public class CirclesEffect : MonoBehaviour, IEffect<CirclesEffect.InitData>
{
    public class InitData
    {
        public float MinRadius { get; set; }
        public int NumberParticles { get; set; }
        public int NumberCircles { get; set; }
        public float DelayBetweenCircles { get; set; }
        public Vector3 Center { get; set; }
        public float ParticleSize { get; set; }
        public float ParticleEnergy { get; set; }
        public Color ParticleColor { get; set; }
        public float Speed { get; set; }
    }
    private InitData data;

    public void Init(InitData data)
    {
        this.data = data;
    }

    public void Emit()
    {
        StartCoroutine(CorEmit());
    }

    private IEnumerator CorEmit()
    {
        for (int i = 0; i < data.NumberCircles; i++)
        {
            EmitCircle();
            // The delay also follows the last ring, so 3 rings 0.5 s apart reach the destroy after
            // 3 × 0.5 + 1 = 2.5 s.
            yield return new WaitForSeconds(data.DelayBetweenCircles);
        }
        yield return new WaitForSeconds(1.0f);
        Destroy(this.gameObject);
    }

    private void EmitCircle()
    {
        float angle = 0.0f;
        float dAngle = (2 * Mathf.PI) / data.NumberParticles;
        for (int i = 0; i < data.NumberParticles; i++)
        {
            // Every ring starts at the same radius; rings differ only in when they are emitted.
            float x = data.MinRadius * Mathf.Cos(angle);
            float y = data.MinRadius * Mathf.Sin(angle);

            particleEmitter.Emit(data.Center + new Vector3(x, y, 0.0f), new Vector3(x, y, 0.0f).normalized * data.Speed, data.ParticleSize, data.ParticleEnergy, data.ParticleColor);
            angle += dAngle;
        }
    }

    void OnDestroy()
    {
        Debug.Log("OnDestroy CircleEffect");
        ToolLight.UnloadtlPrefab();
    }
}
