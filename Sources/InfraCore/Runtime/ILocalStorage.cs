/*
 * Reads and writes typed data, either by type alone or under a string key.
 */
namespace Infra.Core
{
    public interface ILocalStorage
    {
        T GetData<T>();

        T GetData<T>(string key);

        void SetData<T>(T data);

        void SetData<T>(string key, T data);
    }
}
