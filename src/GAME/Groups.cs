/*
 * Defines the items and reactive groups that track entities holding a given set of components.
 * Each group's Watch registers the component managers it needs and yields their created and
 * removed streams, and Select builds an item for one entity id from those managers, giving null
 * when a needed component is missing. Watch is an iterator, so the manager fields are assigned
 * only once its sequence is enumerated, and Select must not run before that.
 */
using System;
using System.Collections.Generic;
using uFrame.ECS;

namespace GAME
{
    /// <summary>
    /// An entity with a LoginButtonComponent, as LoginButtonGroup keeps it.
    /// </summary>
    public class LoginButton : GroupItem
    {
        /// <summary>
        /// Set by LoginButtonGroup.Select to the same component it places in Parts.
        /// </summary>
        public LoginButtonComponent LoginButtonComponent;
    }

    /// <summary>
    /// An entity with a PayYYYButtonComponent and a VideoAdButton, as PayYYYButtonGroup keeps it.
    /// </summary>
    public class PayYYYButton : GroupItem
    {
        /// <summary>
        /// Set by PayYYYButtonGroup.Select; it is also the first entry of Parts.
        /// </summary>
        public PayYYYButtonComponent PayYYYButtonComponent;
        public VideoAdButton VideoAdButton;
    }
}

/// <summary>
/// Holds a LoginButton for every entity that has a LoginButtonComponent.
/// </summary>
public class LoginButtonGroup : ReactiveGroup<GAME.LoginButton>
{
    /// <summary>
    /// Stays null until the sequence from Watch is first enumerated, and Select indexes it
    /// directly.
    /// </summary>
    private IEcsComponentManagerOf<GAME.LoginButtonComponent> LoginButtonComponentManager;

    public override IEnumerable<IObservable<IEcsComponent>> Watch(IComponentSystem componentSystem)
    {
        LoginButtonComponentManager = componentSystem.RegisterComponent<GAME.LoginButtonComponent>(GAME.GameComponentEnum.LoginButtonComponent);
        // Yielding both created and removed streams lets the group re-check an entity when the
        // component appears and when it goes.
        yield return LoginButtonComponentManager.CreatedObservable;
        yield return LoginButtonComponentManager.RemovedObservable;
    }

    public override GAME.LoginButton Select(int entityId)
    {
        var loginButtonComponent = LoginButtonComponentManager[entityId];
        // A null item means the entity does not belong to the group.
        if (loginButtonComponent == null) return null;
        return new GAME.LoginButton { EntityId = entityId, Parts = new IEcsComponent[] { loginButtonComponent }, LoginButtonComponent = loginButtonComponent };
    }
}

/// <summary>
/// Holds a PayYYYButton for every entity that has both a PayYYYButtonComponent and a VideoAdButton.
/// </summary>
public class PayYYYButtonGroup : ReactiveGroup<GAME.PayYYYButton>
{
    private IEcsComponentManagerOf<GAME.PayYYYButtonComponent> PayYYYButtonComponentManager;
    private IEcsComponentManagerOf<GAME.VideoAdButton> VideoAdButtonManager;

    public override IEnumerable<IObservable<IEcsComponent>> Watch(IComponentSystem componentSystem)
    {
        // These ids are written as numbers, 33 and 67, and neither appears in GameComponentEnum.
        PayYYYButtonComponentManager = componentSystem.RegisterComponent<GAME.PayYYYButtonComponent>(33);
        VideoAdButtonManager = componentSystem.RegisterComponent<GAME.VideoAdButton>(67);
        // All four streams are watched, so adding or removing either component re-checks
        // membership.
        yield return PayYYYButtonComponentManager.CreatedObservable;
        yield return PayYYYButtonComponentManager.RemovedObservable;
        yield return VideoAdButtonManager.CreatedObservable;
        yield return VideoAdButtonManager.RemovedObservable;
    }

    public override GAME.PayYYYButton Select(int entityId)
    {
        var payYYYButtonComponent = PayYYYButtonComponentManager[entityId];
        var videoAdButton = VideoAdButtonManager[entityId];
        // Both components are required: an entity with a PayYYYButtonComponent but no
        // VideoAdButton gives null and is left out.
        if (payYYYButtonComponent == null || videoAdButton == null) return null;
        return new GAME.PayYYYButton { EntityId = entityId, Parts = new IEcsComponent[] { payYYYButtonComponent, videoAdButton }, PayYYYButtonComponent = payYYYButtonComponent, VideoAdButton = videoAdButton };
    }
}
