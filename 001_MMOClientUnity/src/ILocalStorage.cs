/*
 * Loads and saves named values of any type; one load overload takes a default.
 */
namespace MMO.Client.Unity
{
    public interface ILocalStorage
    {
        T LoadStruct<T>(string name);
        T LoadStruct<T>(string name, T defaultValue);
        void SaveStruct<T>(string name, T value);
    }
}
