/*
 * Singleton UI root: Get finds the first component of type T on this object or any child, inactive
 * ones included, and Show and Hide switch that component's GameObject on or off.
 */
using UnityEngine;

namespace SimpleUI
{
    public class SimpleUI : SingletonMonoBehaviour<SimpleUI>
    {
        public void Show<T>() where T : Component
        {
            Get<T>().gameObject.SetActive(true);
        }

        public void Hide<T>() where T : Component
        {
            Get<T>().gameObject.SetActive(false);
        }

        public T Get<T>() where T : Component
        {
            return GetComponentInChildren<T>(true);
        }

        public T GetOrCreate<T>() where T : Component
        {
            return Get<T>();
        }
    }
}
