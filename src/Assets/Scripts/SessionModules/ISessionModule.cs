/*
 * Contract for session modules built from a NodeProfile, initialized, then disposed.
 */
using Assets.Scripts.NetworkClasses;

namespace Assets.Scripts.SessionModules
{
    public interface ISessionModule
    {
        void Spawn(NodeProfile profile);
        void Dispose();
        void Initialize();
    }
}
