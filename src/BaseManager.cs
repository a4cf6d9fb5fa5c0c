/*
 * Base class for managers owned by GameFacade. It stores the facade and supplies empty lifecycle
 * hooks for subclasses to override.
 */
using UnityEngine;

public class BaseManager
{
    protected GameFacade gameFacade;

    public BaseManager(GameFacade facade) {
        gameFacade = facade;
    }

    public virtual void OnInit() { }
    public virtual void OnUpdate() { }
    public virtual void OnFixedUpdate() { }
    public virtual void OnDestroy() { }
}
