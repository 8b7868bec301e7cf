using UnityEngine;

/// <summary>
/// Base of the stylus scripts: the pose, hover and button queries that the UI reads, and the
/// engine's Awake, Start and Update messages handed on to OnScriptAwake, OnScriptStart and
/// OnScriptUpdate.
/// </summary>
public abstract class ZSUIStylusInput : MonoBehaviour {

	// -------------------------------------------------------------------------
	// - Public
	// -------------------------------------------------------------------------

	// Properties

	public abstract Vector3 HoverPoint { get; protected set; }
	public abstract Vector3 Direction { get; protected set; }
	public abstract Quaternion Orientation { get; protected set; }
	public abstract GameObject HoverObject { get; protected set; }

	// Methods

	public abstract bool GetButton( int buttonId );
	public abstract bool GetButtonDown( int buttonId );
	public abstract bool GetButtonUp( int buttonId );

	// -------------------------------------------------------------------------
	// - Protected
	// -------------------------------------------------------------------------

	// Methods

	protected virtual void OnScriptAwake()
	{
	}

	protected virtual void OnScriptStart()
	{
	}

	protected virtual void OnScriptUpdate()
	{
	}

	// -------------------------------------------------------------------------
	// - Private
	// -------------------------------------------------------------------------

	// Engine messages

	void Awake()
	{
		OnScriptAwake();
	}

	void Start()
	{
		OnScriptStart();
	}

	void Update()
	{
		OnScriptUpdate();
	}
}
