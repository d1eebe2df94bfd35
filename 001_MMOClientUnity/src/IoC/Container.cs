/*
 * A single container is built in the static constructor and configured there; Config registers a
 * LocalStorage rooted at a LocalStorage folder under the application's base directory.
 */
using MMO.Common.IoC;

namespace MMO.Client.Unity.IoC
{
    public class Container : MMO.Common.IoC.Container
    {
        static public Container Instance { get; private set; }

        static Container()
        {
            Instance = new Container();
            Instance.Config();
        }

        protected override void Config()
        {
            Register<ILocalStorage>(new LocalStorage(System.IO.Path.Combine(System.AppContext.BaseDirectory, "LocalStorage")));
        }
    }
}
