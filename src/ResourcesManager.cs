using UnityEngine;

public class ResourcesManager : SingletonBase<ResourcesManager>
{
    // A live copy of the panel prefab Resources/UI/<panelName>, or null when there is none.
    public GameObject LoadUIPanel(string panelName)
    {
        GameObject prefab = Resources.Load<GameObject>("UI/" + panelName);
        return prefab == null ? null : Object.Instantiate(prefab);
    }
}
