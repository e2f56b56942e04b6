/*
 * Emits a single ring of particles through the legacy particleEmitter. Init must store the
 * settings before Emit, which starts a coroutine that places Number particles evenly on a circle
 * of Radius around Center in the XY plane, each moving outward at Speed, then waits out their
 * lifetime and calls the optional completion action.
 */
using UnityEngine;
using System.Collections;
[AddComponentMenu("Effects/Charge Particles Effect")]
public class ChargeParticlesEffect : MonoBehaviour, IEffect<ChargeParticlesEffect.InitData>
{
    public class InitData
    {
        public float Radius{get;set;}
        public int Number { get; set; }
        public float Speed { get; set; }
        public float LifeTime { get; set; }
        public Color Color { get; set; }
        public Vector3 Center { get; set; }
        public float Size { get; set; }
    }
    private InitData data;
    public void Init(InitData data) 
    {
        this.data = data;
    }

    public void Emit(System.Action completeAction)
    {
        StartCoroutine(CorEmit(completeAction));
    }

    private IEnumerator CorEmit(System.Action action)
    {
        float angle = 0.0f;
        // Angle between neighbours: Number 8 gives 2π/8, about 0.785 rad, so the particles sit 45°
        // apart.
        float dAngle = (2 * Mathf.PI) / data.Number;
        for (int i = 0; i < data.Number; i++)
        {
            float x = data.Radius * Mathf.Cos(angle);
            float y = data.Radius * Mathf.Sin(angle);
            float z = 0.0f;

            Vector3 dir = new Vector3(x, y, z);
            Vector3 pos = data.Center + dir;
            Vector3 vel = dir.normalized * data.Speed;

            particleEmitter.Emit(pos, vel, data.Size, data.LifeTime, data.Color);
            angle += dAngle;
        }
        // The extra 0.1 s lets the last particles expire before completion is signalled.
        yield return new WaitForSeconds(data.LifeTime + 0.1f);
        if (action != null)
        {
            action();
        }
    }

    public void Emit()
    {
        Emit(null);
    }
}
