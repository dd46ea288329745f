// Stands in for the UI kit (EZ GUI): text, buttons, state toggles and the snapping scroll list. Nothing is drawn;
// controls keep their state, and the host's Tap/SnapTo do what a touch does.
using System.Collections.Generic;
using UnityEngine;

public interface IUIObject
{
	object Data { get; set; }
	bool controlIsEnabled { get; set; }
	GameObject gameObject { get; }
	Transform transform { get; }
}

public delegate void EZValueChangedDelegate(IUIObject obj);

public delegate void ItemSnappedDelegate(IUIObject item);

public class SpriteText : MonoBehaviour
{
	private string text = "";
	private bool hidden;

	public string Text
	{
		get { return text; }
		set { text = value; }
	}

	public void Hide(bool tf)
	{
		hidden = tf;
		renderer.enabled = !tf;
	}

	public bool IsHidden()
	{
		return hidden;
	}
}

public abstract class UIControl : MonoBehaviour, IUIObject
{
	private bool hidden;
	private EZValueChangedDelegate changed;

	public object Data { get; set; }
	public bool controlIsEnabled { get; set; } = true;

	public void Hide(bool tf)
	{
		hidden = tf;
		renderer.enabled = !tf;
	}

	public bool IsHidden()
	{
		return hidden;
	}

	public void SetValueChangedDelegate(EZValueChangedDelegate del)
	{
		changed = del;
	}

	// Host: a touch on the control. Returns whether the control took it.
	public bool Tap()
	{
		if (!controlIsEnabled || hidden || !gameObject.activeInHierarchy) return false;
		OnTap();
		if (changed != null) changed(this);
		return true;
	}

	protected virtual void OnTap()
	{
	}
}

public class UIButton : UIControl
{
}

public class UIStateToggleBtn : UIControl
{
	public string[] States = { "State 0", "State 1" };
	private int state;

	public int StateNum { get { return state; } }

	public string StateName { get { return States[state]; } }

	public void SetToggleState(string name)
	{
		int i = System.Array.IndexOf(States, name);
		if (i >= 0) state = i;
	}

	public void SetToggleState(int s)
	{
		state = s;
	}

	public void ToggleState()
	{
		state = (state + 1) % States.Length;
	}

	protected override void OnTap()
	{
		ToggleState();
	}
}

public class UIListItemContainer : UIControl
{
	public int Index;
}

public class UIScrollList : MonoBehaviour
{
	public List<UIListItemContainer> Items = new List<UIListItemContainer>();
	private ItemSnappedDelegate snapped;

	public IUIObject SnappedItem { get; private set; }

	public void AddItemSnappedDelegate(ItemSnappedDelegate del)
	{
		snapped += del;
	}

	// Host: adds an item at the end of the list.
	public void AddItem(UIListItemContainer item)
	{
		item.Index = Items.Count;
		Items.Add(item);
	}

	// A drag across the list scrolls it, and it settles on the next item in the drag's direction.
	void Update()
	{
		for (int i = 0; i < Input.touchCount; i++)
		{
			Touch t = Input.GetTouch(i);
			if (t.phase != TouchPhase.Moved || t.deltaPosition.x == 0 || Items.Count == 0) continue;
			int at = SnappedItem == null ? 0 : ((UIListItemContainer)SnappedItem).Index;
			SnapTo(Mathf.Clamp(at + (t.deltaPosition.x < 0 ? 1 : -1), 0, Items.Count - 1));
		}
	}

	// Host: the list settles on an item, as after a scroll.
	public void SnapTo(int index)
	{
		SnappedItem = Items[index];
		if (snapped != null) snapped(SnappedItem);
	}
}
