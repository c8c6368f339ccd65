using UnityEngine;

namespace PriraDor
{
    /// <summary>
    /// Finds or makes the single instance of a component kept in a prefab.
    /// </summary>
    public class UIUtils
    {
        public static void LoadPrefab<T>(ref T instance, string prefabName, bool findInScene, bool dontDestroyOnLoad) where T : Component
        {
            if (findInScene)
            {
                instance = Object.FindObjectOfType<T>();
            }
            if (instance == null)
            {
                GameObject obj = (GameObject)Object.Instantiate(Resources.Load(prefabName));
                instance = obj.GetComponent<T>();
            }
            if (dontDestroyOnLoad)
            {
                Object.DontDestroyOnLoad(instance.gameObject);
            }
        }
    }
}
