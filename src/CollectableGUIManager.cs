/*
 * Describes one UI element by its prefab, name, type and canvas-relative parent path, and wires up
 * a live instance of it. It can hook a single click handler onto a Button, or move the instance
 * under a named child of a canvas; instance and mPool are not serialized.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[Serializable]
public class CollectableGUIManager
{
	public enum Type
	{
		Button,
		Panel,
		Label,
		Image,
		RawImage,
		Pool,
		Static
	};

	public string prefabGUI;
	public string nameGUI;
	[NonSerialized]
	public GameObject instance;
	public Type componentType;
	public string canvasRelativeParentPath;
	public string methodName;

	public string poolPrefabPath;
	public string poolParent;
	[NonSerialized]
	public List<GameObject> mPool = new List<GameObject>(); 
	
	public void SetButtonHandler(Action m_delegate)
	{
		if (componentType == CollectableGUIManager.Type.Button)
		{
			Button mybutton = instance.GetComponent<Button>();
			// Clearing first leaves exactly one handler, even when this is called repeatedly.
			mybutton.onClick.RemoveAllListeners();
			mybutton.onClick.AddListener(() =>
			{
				m_delegate();
			});
		}
	}

	public void SetParent(Transform canvas)
	{
		Transform parent = canvas.Find(canvasRelativeParentPath);

		if (parent)
		{
			instance.gameObject.transform.parent = parent;
		}
		else
		{
			// When the path is not found, the instance stays under its current parent.
			Debug.LogError("Cannot find parent... aborting!");
		}
	}
}
