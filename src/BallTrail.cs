using UnityEngine;

public class BallTrail : MonoBehaviour
{
    private TrailRenderer trailRenderer;
    private Rigidbody _rigidbody;
    public float trailEnableSpeed = 6f;
    // Start is called before the first frame update
    void Start()
    {
        _rigidbody = GetComponent<Rigidbody>();
        trailRenderer = GetComponent<TrailRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        // The trail only shows above trailEnableSpeed; at 6 a ball moving at 5 units per second
        // draws no trail.
        trailRenderer.enabled = (_rigidbody.velocity.magnitude > trailEnableSpeed);
    }
}
