/*
 * Stores objects as JSON strings in Unity PlayerPrefs, keyed by the type's short name unless a key
 * is given, so same-named types in different namespaces share a key. Reads return default when the
 * key is missing, holds an empty string, or deserialization throws, and the exception is logged.
 * Write failures are logged and swallowed. Each write, and each delete of an existing key, calls
 * PlayerPrefs.Save right away.
 */
using System;
using Infra.Core;
using Infra.Utils;
using UnityEngine;

namespace ColorGarden.Player
{
    public class PlayerPrefsLocalStorage : ILocalStorage
    {
        public T GetData<T>()
        {
            return GetData<T>(typeof(T).Name);
        }
        
        public T GetData<T>(string key)
        {
            try
            {
                var json = PlayerPrefs.GetString(key, string.Empty);
                if (!string.IsNullOrEmpty(json))
                {
                    return json.DeserializeJson<T>();
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }

            return default;
        }

        public void ClearData<T>()
        {
            // Only the type-name key is removed here; data stored under a custom key is not
            // touched.
            string key = typeof(T).Name;
            if (PlayerPrefs.HasKey(key))
            {
                PlayerPrefs.DeleteKey(key);
                PlayerPrefs.Save();
            }
        }
        
        public void SetData<T>(T data)
        {
            SetData<T>(typeof(T).Name, data);
        }

        public void SetData<T>(string key, T data)
        {
            try
            {
                var json = data.SerializeObject();
                PlayerPrefs.SetString(key, json);
                PlayerPrefs.Save();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
    }
}
