/*
 * Central dispatcher that replaces per-component Unity callbacks with numbered slots. Awake builds
 * one Delegate per slot for each callback kind, sized by the inspector counts. It then sends
 * Initialize to each listed component so it can register methods through the static Register
 * calls, and finally fires the Awake slots. OnEnable, Start, Update and FixedUpdate fire their
 * slots in ascending index order. Registration reaches the object through the static instance
 * field, so it only works once this object's Awake has run.
 */
using UnityEngine;

public class Game : MonoBehaviour
{
	/// <summary>
	/// Set in Awake; a later Game's Awake replaces it, and every static Register method reads it.
	/// </summary>
	private static Game instance;                       //static self instance

	public Delegate[] AwakeEventHandlers;                //event handlers of awake method
	public Delegate[] OnEnableEventHandlers;            //event handlers of onenable method
	public Delegate[] StartEventHandlers;               //event handlers of start method
	public Delegate[] UpdateEventHandlers;              //event handlers of update method
	public Delegate[] FixedUpdateEventHandlers;         //event handlers of fixedupdate method

	public MonoBehaviour[] components;                  //components to be initialized on awake
	
	/// <summary>
	/// A count of 0 or less leaves the matching array null, so registrations for that kind are
	/// ignored and its callback does nothing.
	/// </summary>
	public int awakeHandlers;                           //number of awake methods to be handled
	public int onEnableHandlers;                        //number of onenable methods to be handled
	public int startHandlers;                           //number of start methods to be handled
	public int updateHandlers;                          //number of update methods to be handled
	public int fixedUpdateHandlers;                     //number of fixedupdate methods to be handled
	
	
	//static self instance
	public static Game game {
		get {
			return instance;
		}
	}
	
	void Awake() {
		// Assigned first so that the Initialize handlers sent below can already reach the static
		// Register methods.
		instance = this;
	
		// Slots must exist before the Initialize messages below, because registering into a
		// missing array is ignored.
		if(awakeHandlers > 0) {
			AwakeEventHandlers = new Delegate[awakeHandlers];
			// For example, awakeHandlers = 3 gives slots 0, 1 and 2, each an empty Delegate ready
			// for Register.
			for(int i=0; i<AwakeEventHandlers.Length; i++) {
				AwakeEventHandlers[i] = new Delegate();
			}
		}
		
		if(onEnableHandlers > 0) {
			OnEnableEventHandlers = new Delegate[onEnableHandlers];
			for(int i=0; i<OnEnableEventHandlers.Length; i++) {
				OnEnableEventHandlers[i] = new Delegate();
			}
		}
		
		if(startHandlers > 0) {
			StartEventHandlers = new Delegate[startHandlers];
			for(int i=0; i<StartEventHandlers.Length; i++) {
				StartEventHandlers[i] = new Delegate();
			}
		}
		
		if(updateHandlers > 0) {
			UpdateEventHandlers = new Delegate[updateHandlers];
			for(int i=0; i<UpdateEventHandlers.Length; i++) {
				UpdateEventHandlers[i] = new Delegate();
			}
		}
		
		if(fixedUpdateHandlers > 0) {
			FixedUpdateEventHandlers = new Delegate[fixedUpdateHandlers];
			for(int i=0; i<FixedUpdateEventHandlers.Length; i++) {
				FixedUpdateEventHandlers[i] = new Delegate();
			}
		}
		
		for(int i=0; i<components.Length; i++) {
			if(components[i] != null) {
				// SendMessage calls any method named Initialize on the component's GameObject,
				// private ones included; DontRequireReceiver lets objects without one pass
				// silently, and null entries are skipped.
				components[i].SendMessage("Initialize", SendMessageOptions.DontRequireReceiver);
			}
		}
		
		// Awake slots fire only after every component has run Initialize, so handlers registered
		// in any order still run by slot index.
		if(AwakeEventHandlers != null) {
			for(int i=0; i<AwakeEventHandlers.Length; i++) {
				if(AwakeEventHandlers[i] != null) {
					AwakeEventHandlers[i].Call();
				}
			}
		}
	}
	
	/// <summary>
	/// Unity calls OnEnable after Awake on the same object, so methods registered during Initialize
	/// are already in place here.
	/// </summary>
	void OnEnable() {
		if(OnEnableEventHandlers != null) {
			for(int i=0; i<OnEnableEventHandlers.Length; i++) {
				if(OnEnableEventHandlers[i] != null) {
					OnEnableEventHandlers[i].Call();
				}
			}
		}
	}
	
	void Start() {
		if(StartEventHandlers != null) {
			for(int i=0; i<StartEventHandlers.Length; i++) {
				if(StartEventHandlers[i] != null) {
					StartEventHandlers[i].Call();
				}
			}
		}
	}
	
	/// <summary>
	/// Runs every frame; slot 0's methods run before slot 1's, which lets callers order their
	/// updates by index.
	/// </summary>
	void Update() {
		if(UpdateEventHandlers != null) {
			for(int i=0; i<UpdateEventHandlers.Length; i++) {
				if(UpdateEventHandlers[i] != null) {
					UpdateEventHandlers[i].Call();
				}
			}
		}
	}
	
	void FixedUpdate() {
		if(FixedUpdateEventHandlers != null) {
			for(int i=0; i<FixedUpdateEventHandlers.Length; i++) {
				if(FixedUpdateEventHandlers[i] != null) {
					FixedUpdateEventHandlers[i].Call();
				}
			}
		}
	}
	
	/// <summary>
	/// Clears every slot and drops the arrays, so the handler lists let go of registered methods and
	/// later Register calls are ignored.
	/// </summary>
	void OnDestroy() {
		if(AwakeEventHandlers != null) {
			for(int i=0; i<AwakeEventHandlers.Length; i++) {
				AwakeEventHandlers[i] = null;
			}
			AwakeEventHandlers = null;
		}
		
		if(OnEnableEventHandlers != null) {
			for(int i=0; i<OnEnableEventHandlers.Length; i++) {
				OnEnableEventHandlers[i] = null;
			}
			OnEnableEventHandlers = null;
		}
		
		if(StartEventHandlers != null) {
			for(int i=0; i<StartEventHandlers.Length; i++) {
				StartEventHandlers[i] = null;
			}
			StartEventHandlers = null;
		}
		
		if(UpdateEventHandlers != null) {
			for(int i=0; i<UpdateEventHandlers.Length; i++) {
				UpdateEventHandlers[i] = null;
			}
			UpdateEventHandlers = null;
		}
		
		if(FixedUpdateEventHandlers != null) {
			for(int i=0; i<FixedUpdateEventHandlers.Length; i++) {
				FixedUpdateEventHandlers[i] = null;
			}
			FixedUpdateEventHandlers = null;
		}
	}
	
	/// <summary>
	/// Does nothing when the Awake array was never created or the index lies outside it, so index 3
	/// with three slots is dropped. Requires instance to be set, which happens in Game.Awake.
	/// </summary>
	public static void RegisterAwakeEvent(int index, Delegate.EventHandler method) {
		if(instance.AwakeEventHandlers == null) {
			return;
		}
		
		if(!IndexOutOfRange(index,instance.AwakeEventHandlers.Length)) {
			instance.AwakeEventHandlers[index].Register(method);
		}
	}
	
	/// <summary>
	/// Removing a method that was never registered leaves the slot unchanged, as with C# event
	/// removal.
	/// </summary>
	public static void UnregisterAwakeEvent(int index, Delegate.EventHandler method) {
		if(instance.AwakeEventHandlers == null) {
			return;
		}
		
		if(!IndexOutOfRange(index,instance.AwakeEventHandlers.Length)) {
			instance.AwakeEventHandlers[index].Unregister(method);
		}
	}
	
	/// <summary>
	/// Registering after this object's OnEnable has run only takes effect on a later enable.
	/// </summary>
	public static void RegisterOnEnableEvent(int index, Delegate.EventHandler method) {
		if(instance.OnEnableEventHandlers == null) {
			return;
		}
		
		if(!IndexOutOfRange(index,instance.OnEnableEventHandlers.Length)) {
			instance.OnEnableEventHandlers[index].Register(method);
		}
	}
	
	public static void UnregisterOnEnableEvent(int index, Delegate.EventHandler method) {
		if(instance.OnEnableEventHandlers == null) {
			return;
		}
		
		if(!IndexOutOfRange(index,instance.OnEnableEventHandlers.Length)) {
			instance.OnEnableEventHandlers[index].Unregister(method);
		}
	}
	
	/// <summary>
	/// Start slots fire once, so methods added after Start never run.
	/// </summary>
	public static void RegisterStartEvent(int index, Delegate.EventHandler method) {
		if(instance.StartEventHandlers == null) {
			return;
		}
		
		if(!IndexOutOfRange(index,instance.StartEventHandlers.Length)) {
			instance.StartEventHandlers[index].Register(method);
		}
	}
	
	public static void UnregisterStartEvent(int index, Delegate.EventHandler method) {
		if(instance.StartEventHandlers == null) {
			return;
		}
		
		if(!IndexOutOfRange(index,instance.StartEventHandlers.Length)) {
			instance.StartEventHandlers[index].Unregister(method);
		}
	}
	
	/// <summary>
	/// Methods added here run on every Update of this object until they are unregistered or
	/// OnDestroy drops the arrays.
	/// </summary>
	public static void RegisterUpdateEvent(int index, Delegate.EventHandler method) {
		if(instance.UpdateEventHandlers == null) {
			return;
		}
		
		if(!IndexOutOfRange(index,instance.UpdateEventHandlers.Length)) {
			instance.UpdateEventHandlers[index].Register(method);
		}
	}
	
	public static void UnregisterUpdateEvent(int index, Delegate.EventHandler method) {
		if(instance.UpdateEventHandlers == null) {
			return;
		}
		
		if(!IndexOutOfRange(index,instance.UpdateEventHandlers.Length)) {
			instance.UpdateEventHandlers[index].Unregister(method);
		}
	}
	
	public static void RegisterFixedUpdateEvent(int index, Delegate.EventHandler method) {
		if(instance.FixedUpdateEventHandlers == null) {
			return;
		}
		
		if(!IndexOutOfRange(index,instance.FixedUpdateEventHandlers.Length)) {
			instance.FixedUpdateEventHandlers[index].Register(method);
		}
	}
	
	public static void UnregisterFixedUpdateEvent(int index, Delegate.EventHandler method) {
		if(instance.FixedUpdateEventHandlers == null) {
			return;
		}
		
		if(!IndexOutOfRange(index,instance.FixedUpdateEventHandlers.Length)) {
			instance.FixedUpdateEventHandlers[index].Unregister(method);
		}
	}
	
	/// <summary>
	/// Valid indices run from 0 to max - 1; with max = 0, every index is rejected.
	/// </summary>
	private static bool IndexOutOfRange(int index, int max) {
		if(index<0 || index>=max) {
			return true;
		}
		
		return false;
	}
}
