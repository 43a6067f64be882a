#if UNITY_EDITOR
using UnityEditor;
#endif
using UnityEngine;

public static class GizmosUtils
{
	public static void DrawText(GUISkin guiSkin, string text, Vector3 position, Color? color = null, int fontSize = 0, float yOffset = 0, float xOffset = 0)
	{
#if UNITY_EDITOR
		var prevSkin = GUI.skin;
		if (guiSkin == null)
		{
			Debug.LogWarning("editor warning: guiSkin parameter is null");
		}
		else
		{
			GUI.skin = guiSkin;
		}
		GUIStyle style = (guiSkin != null)
			? new GUIStyle(guiSkin.label)
			: GUI.skin.label;
		if (color.HasValue) {
			style.normal.textColor = color.Value;
		}
		else
		{
			style.normal.textColor = new Color(1, 1, 1);
		}
        
		style.alignment = TextAnchor.MiddleLeft;
		if (fontSize > 0)
		{
			style.fontSize = fontSize;
		}
		Vector3 cameraPosition = Camera.main.transform.position;
		Vector3 offset = cameraPosition - position;
		if(offset == Vector3.zero) { GUI.skin = prevSkin; return; }
		
		Vector3 modPosition = Vector3.Lerp(position, cameraPosition, .001f);
		modPosition += Vector3.right * xOffset;
		modPosition += Vector3.up * yOffset;
		
		Handles.Label(modPosition, text, style);
		GUI.skin = prevSkin;
#endif
	}
}
