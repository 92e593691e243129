// Stand-in for 2D Toolkit's UI input (tk2dUIItem, tk2dUIManager, tk2dUICamera, tk2dUIDragItem): items raise their events when the host taps them; only the members the game calls.
using System;
using System.Collections.Generic;
using UnityEngine;

public class tk2dUIItem : MonoBehaviour
{
    internal static readonly List<tk2dUIItem> Pressed = new List<tk2dUIItem>();

    public event Action OnDown;
    public event Action OnRelease;
    public event Action OnClick;

    public bool isPressed { get; private set; }

    // The click message the editor may set: the method named here is called on the target object.
    public GameObject sendMessageTarget;
    public string SendMessageOnClickMethodName = string.Empty;

    // A touch reaches the item through its collider, when it has one.
    private bool Tappable
    {
        get
        {
            Collider collider = GetComponent<Collider>();
            return enabled && gameObject.activeInHierarchy && (collider == null || collider.enabled);
        }
    }

    // A finger touching the item.
    public void SimulateDown()
    {
        if (!Tappable || isPressed)
            return;
        isPressed = true;
        Pressed.Add(this);
        OnDown?.Invoke();
    }

    // The finger leaving the screen.
    public void SimulateRelease()
    {
        if (!isPressed)
            return;
        EndPress();
    }

    // A whole tap: down, release, then click if the item still takes taps.
    public void SimulateClick()
    {
        SimulateDown();
        if (!isPressed)
            return;
        SimulateRelease();
        if (!Tappable)
            return;
        OnClick?.Invoke();
        if (sendMessageTarget != null && SendMessageOnClickMethodName.Length > 0)
            sendMessageTarget.SendMessage(SendMessageOnClickMethodName);
    }

    // Ends the press without a click (a scroll took the finger over).
    internal void EndPress()
    {
        isPressed = false;
        Pressed.Remove(this);
        OnRelease?.Invoke();
    }
}

public class tk2dUIManager : MonoBehaviour
{
    private static tk2dUIManager instance;

    public static tk2dUIManager Instance
    {
        get
        {
            if (instance == null)
                instance = new GameObject("tk2dUIManager").AddComponent<tk2dUIManager>();
            return instance;
        }
    }

    // False while the game blocks touches (popup transitions); the host should not tap then.
    public bool InputEnabled = true;

    // The camera touches are read through (set by tk2dUICamera).
    public Camera UICamera;

    private void Awake()
    {
        instance = this;
    }

    private void OnDestroy()
    {
        if (instance == this)
            instance = null;
    }

    // A scroll started on item: presses held by items under it are dropped, so they will not click.
    public void OverrideClearAllChildrenPresses(tk2dUIItem item)
    {
        foreach (tk2dUIItem pressed in tk2dUIItem.Pressed.ToArray())
        {
            if (pressed != null && pressed != item && pressed.transform.IsChildOf(item.transform))
                pressed.EndPress();
        }
    }
}

public class tk2dUICamera : MonoBehaviour
{
    private void OnEnable()
    {
        tk2dUIManager.Instance.UICamera = GetComponent<Camera>();
    }
}

// Moves its object with the first touch while the tk2dUIItem beside it is pressed.
public class tk2dUIDragItem : MonoBehaviour
{
    private tk2dUIItem item;
    private bool dragging;
    private Vector3 offset;

    private void Awake()
    {
        item = GetComponent<tk2dUIItem>();
    }

    private void Update()
    {
        Camera camera = tk2dUIManager.Instance.UICamera;
        if (item == null || !item.isPressed)
        {
            dragging = false;
            return;
        }
        if (Input.touchCount == 0 || camera == null)
            return;
        Vector3 touch = camera.ScreenToWorldPoint(Input.touches[0].position);
        if (!dragging)
        {
            offset = transform.position - touch;
            dragging = true;
        }
        transform.position = new Vector3(touch.x + offset.x, touch.y + offset.y, transform.position.z);
    }
}
