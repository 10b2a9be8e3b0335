// Stand-in for the JellySprite soft-body sprite asset (plain): the pets' wobble is only drawn, so
// nothing here moves.
using UnityEngine;

public class UnityJellySprite : MonoBehaviour
{
    public float m_Mass = 1f;
    public void Scale(float scaleRatio) { transform.localScale = transform.localScale * scaleRatio; }
    public void InitMass() { }
    public void SetPosition(Vector3 position, bool resetVelocity) { transform.position = position; }
    public void AddForce(Vector2 force) { }
}
