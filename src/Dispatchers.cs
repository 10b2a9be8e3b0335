using UnityEngine;

/// <summary>
/// Publishes itself each time its entity is enabled. The first time waits for the first Update or
/// LateUpdate, when the entity's components have registered, so handlers can find them.
/// </summary>
public class EnableDispatcher : uFrame.ECS.EcsDispatcher
{
    private bool dispatched;

    private void OnEnable()
    {
        if (dispatched) Dispatch();
    }

    private void Update()
    {
        if (dispatched) return;
        dispatched = true;
        Dispatch();
    }

    private void LateUpdate() { Update(); }
}

/// <summary>
/// Publishes itself each time its entity is disabled, once its components have registered.
/// </summary>
public class DisableDispatcher : uFrame.ECS.EcsDispatcher
{
    private bool started;

    protected override void Start()
    {
        base.Start();
        started = true;
    }

    private void OnDisable()
    {
        if (started) Dispatch();
    }
}

/// <summary>
/// Publishes itself when the back key (Escape on Android) goes down.
/// </summary>
public class KeyDownDispatcher : uFrame.ECS.EcsDispatcher
{
    public KeyCode key = KeyCode.Escape;

    private void Update()
    {
        if (Input.GetKeyDown(key)) Dispatch();
    }
}

/// <summary>
/// Publishes itself once each time the device's acceleration rises past threshold (in g).
/// </summary>
public class ShakeDispatcher : uFrame.ECS.EcsDispatcher
{
    public float threshold = 2f;
    private bool shaking;

    private void Update()
    {
        bool now = Input.acceleration.sqrMagnitude >= threshold * threshold;
        if (now && !shaking) Dispatch();
        shaking = now;
    }
}
