/*
 * Base for draggable touch items. A press sets the dragging flag and calls StartDrag, every Update
 * while the flag is set calls OnDrag, and release clears the flag and calls EndDrag.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider), typeof(tk2dUIItem))]
[RequireComponent(typeof(tk2dUIDragItem))]
public abstract class AbstractDragItem : AbstractToucheObject
{
    protected tk2dUIDragItem _dragItem;
    private bool _isDrag;

    protected abstract void StartDrag();

    protected abstract void EndDrag();

    private bool _isDragAvalibal = true;
    public virtual bool DragEnabled
    {
        get
        {
            return _isDragAvalibal;
        }
        set
        {
            // Switching drag off also disables the collider and the drag component, so the item
            // stops receiving touches entirely. _dragItem must already have been fetched in Awake,
            // or this setter throws.
            _isDragAvalibal = value;
            Collider.enabled = value;
            _dragItem.enabled = value;
        }
    }

    public bool IsDrag
    {
        get
        {
            return _isDrag;
        }
        protected set
        {
            _isDrag = value;
        }
    }

    protected virtual void Awake()
    {
        base.Awake();
        // Subclasses overriding Awake must call this base, since DragEnabled relies on _dragItem
        // being set here.
        _dragItem = transform.GetComponent<tk2dUIDragItem>();
    }

    protected override void Presed()
    {
        _isDrag = true;
        StartDrag();
    }

    protected override void Action()
    {

    }

    protected override void Released()
    {
        _isDrag = false;
        EndDrag();
    }

    protected virtual void Update()
    {
        if (_isDrag)
            OnDrag();
    }

    protected virtual void OnDrag()
    {

    }
}
