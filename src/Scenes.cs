/*
 * Keeps scene views as prefab instances under this object. A scene is created from
 * Resources/Prefabs/Scenes/<type name> when none is found, or shown again if one exists. GoToScene
 * shows the target and, once it can be found, destroys every other BaseScene; the popup methods
 * show a scene without removing any others.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Scenes : MonoBehaviour
{
    public void Init()
    {
        DisableAllScenes();
    }

    public void GoToScene<T>() where T : BaseScene
    {
        StartCoroutine(DisableAndGoToScene<T>());
    }
        
    private IEnumerator DisableAndGoToScene<T>() where T : BaseScene
    {
		bool isTargetSceneShown = false;
		yield return new WaitForEndOfFrame();
		ShowScene<T> ();
		// Polls each frame until an active T is found, then waits one more frame before destroying
		// the others, so the old view stays up until the new one is in place.
		while (isTargetSceneShown == false) 
		{
			if (FindObjectOfType<T>() != null) {
				isTargetSceneShown = true;
			}
			yield return new WaitForEndOfFrame ();
		}
		yield return new WaitForEndOfFrame ();
		DisableAllScenesExceptScene<T>();
   	}

    public void PopupAndShowScene<T>() where T : BaseScene
    {
        StartCoroutine(WaitAndPopupScene<T>());
    }
		
	public void PopupAndHideScene<T>() where T : BaseScene
	{
		StartCoroutine(WaitPopupAndHideScene<T>());
	}

    private IEnumerator WaitAndPopupScene<T>() where T : BaseScene
    {
        yield return new WaitForEndOfFrame();
        ShowScene<T>();
    }

    public void CloseScene<T>() where T : BaseScene
    {
        BaseScene scene = FindObjectOfType<T>();
        if (scene != null)
        {
            // Disabling first lets OnViewDisable run before the object is destroyed.
            scene.SetViewActive(false);
            Destroy(scene.gameObject);
        }
    }

    private void DisableAllScenes()
    {
        var scenes = FindObjectsOfType<BaseScene>();
        foreach (BaseScene scene in scenes)
        {
            Destroy(scene.gameObject);
        }
    }

    private void DisableAllScenesExceptScene<T>() where T : BaseScene
    {
        var scenes = FindObjectsOfType<BaseScene>();
        foreach (BaseScene scene in scenes)
        {
            // Matches by type name only, so every BaseScene whose class name equals T's is kept.
            if (scene.GetType ().Name == typeof(T).Name)
                continue;
            Destroy(scene.gameObject);
        }
    }

    private void ShowScene<T>() where T : BaseScene
    {
        BaseScene scene = FindObjectOfType<T>();
        if (scene == null)
        {
            var sceneResource = Resources.Load(string.Format("Prefabs/Scenes/{0}", typeof(T).Name));
            GameObject sceneObj = Instantiate(sceneResource, transform, false) as GameObject;
            sceneObj.name = typeof(T).Name;
            // SetViewActive runs before the canvas search, so the view's canvas is active and is
            // found by GetComponentsInChildren, which skips inactive objects by default.
            sceneObj.GetComponentInChildren<BaseScene>().SetViewActive(true);
			if (sceneObj.GetComponentInChildren<Canvas>() == null) {
				sceneObj.GetComponentInChildren<BaseScene> ().m_canvas.GetComponent<Canvas> ().worldCamera = Camera.main;
			} else {
				Canvas[] canvas = sceneObj.GetComponentsInChildren<Canvas> ();

				foreach (Canvas c in canvas) 
				{
					c.worldCamera = Camera.main;	
				}
			}
                
        }
        else
        {
            scene.SetViewActive(true);
        }
    }

    private IEnumerator WaitPopupAndHideScene<T>() where T : BaseScene
    {
        yield return new WaitForEndOfFrame();
		BaseScene scene = FindObjectOfType<T>();
		if (scene == null)
		{
			var sceneResource = Resources.Load(string.Format("Prefabs/Scenes/{0}", typeof(T).Name));
			GameObject sceneObj = Instantiate(sceneResource, transform, false) as GameObject;
			sceneObj.name = typeof(T).Name;
			// The canvas is turned off directly, so OnViewEnable does not run. The inactive canvas
			// is then missed by GetComponentInChildren, so the camera is assigned through m_canvas
			// instead.
			sceneObj.GetComponentInChildren<BaseScene>().m_canvas.SetActive(false);
			if (sceneObj.GetComponentInChildren<Canvas>() == null) {
				sceneObj.GetComponentInChildren<BaseScene> ().m_canvas.GetComponent<Canvas> ().worldCamera = Camera.main;
			} else {
				Canvas[] canvas = sceneObj.GetComponentsInChildren<Canvas> ();

				foreach (Canvas c in canvas) 
				{
					c.worldCamera = Camera.main;	
				}
			}
		}
		else
		{
			scene.SetViewActive(true);
		}
    }

    public void RestartScenes()
    {
        DisableAllScenes();
        // Every scene is destroyed before GameMgr's Init is called again.
        Singleton<GameMgr>.Instance.Init();
    }
}
