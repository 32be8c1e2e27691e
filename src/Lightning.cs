/*
 * Draws a jagged bolt between this object and target by placing a fixed batch of legacy particles
 * along the line each frame and pushing them aside with Perlin noise. Start emits the batch once;
 * newMyZigs replaces it with a new count and must run after Start, which fetches the emitter.
 */
using UnityEngine;

public class Lightning : MonoBehaviour {
		
	[HideInInspector] public Transform target;
	
	private Perlin noise;
	private float oneOverZigs;
	private Particle[] particles;
	private ParticleEmitter particleEmitter;
	private int zigs = 100;
	private float speed = 1.0f;
	private float scale = 1.0f;
    
	// Use this for initialization
	void Start () {
		oneOverZigs = 1.0f / (float)zigs;
		
		particleEmitter = GetComponent<ParticleEmitter>();
		particleEmitter.emit = false;
		particleEmitter.Emit(zigs);
		particles = particleEmitter.particles;
	}

    public void newMyZigs(int  newParticles)
    {
        zigs = newParticles;
        oneOverZigs = 1.0f / (float)zigs;

        particleEmitter.emit = false;
        particleEmitter.ClearParticles();
        particleEmitter.Emit(zigs);
        particles = particleEmitter.particles;
    }
	
	void Update () {
	    	
		if (!target) return;
		
		if (noise == null) noise = new Perlin();
		
		float timex = Time.time * speed * 0.1365143f;
		float timey = Time.time * speed * 1.21688f;
		float timez = Time.time * speed * 2.5564f;
		
		// Particle i sits at fraction i/zigs of the way to target, and its noise offset is scaled
		// by the same fraction, so the bolt stays pinned at this object and wanders more toward
		// the far end; with zigs 100, particle 50 is halfway and gets half the offset.
		for (int i=0; i != particles.Length; i++)
        {
			Vector3 position = Vector3.Lerp(transform.position, target.position, oneOverZigs * (float)i);
			Vector3 offset = new Vector3(noise.Noise(timex + position.x, timex + position.y, timex + position.z),
                                         noise.Noise(timey + position.x, timey + position.y, timey + position.z),
                                         noise.Noise(timez + position.x, timez + position.y, timez + position.z));
			position += (offset*scale*((float)i*oneOverZigs));
			
			particles[i].position = position;
			particles[i].color = Color.white;
            particles[i].energy = 1.0f;
		}
		// The edited array takes effect only once it is assigned back to the emitter.
		particleEmitter.particles = particles;
	}
}
