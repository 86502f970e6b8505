/*
 * Spins a rigidbody wheel about its local X axis from the up and down arrow keys, and feeds its
 * spin rate to a shader property on an optional renderer.
 */
using UnityEngine;

public class ExampleWheelController : MonoBehaviour
{
    public float acceleration;
    public Renderer motionVectorRenderer;
    Rigidbody m_Rigidbody;

    void Start()
    {
        m_Rigidbody = GetComponent<Rigidbody>();
        m_Rigidbody.maxAngularVelocity = 100f;
    }

    void Update()
    {
        if (Input.GetKey(KeyCode.UpArrow))
            m_Rigidbody.AddRelativeTorque(new Vector3(-1f * acceleration, 0f, 0f), ForceMode.Acceleration);
        else if (Input.GetKey(KeyCode.DownArrow))
            m_Rigidbody.AddRelativeTorque(new Vector3(1f * acceleration, 0f, 0f), ForceMode.Acceleration);

        // Dividing by the same 100 set as maxAngularVelocity maps full spin to magnitude 1. The
        // sign is flipped so Up arrow, which applies negative X torque, reads positive.
        float xSpeed = -m_Rigidbody.angularVelocity.x / 100f;

        // expose it to the shader
        if (motionVectorRenderer)
        {
            // Clamped to plus or minus 0.25, which is reached at 25 rad/s.
            motionVectorRenderer.material.SetFloat(Uniforms._MotionAmount, Mathf.Clamp(xSpeed, -0.25f, 0.25f));
        }
    }

    static class Uniforms
    {
        internal static readonly int _MotionAmount = Shader.PropertyToID("_MotionAmount");
    }
}
