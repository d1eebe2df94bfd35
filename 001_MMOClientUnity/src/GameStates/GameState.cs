/*
 * Names the four client connection states and the interface each state implements: activation
 * hooks, a per-frame update, and network callbacks that return whether they handled their input.
 */
using ExitGames.Client.Photon;

namespace MMO.Client.Unity.GameStates
{
    public enum GameState
    {
        Connected,
        Disconnected,
        WaitForConnect,
        WorldEntered
    }

    public interface IGameState
    {
        GameState State { get; }
        void OnActivate();
        void OnDeactivate();
        bool OnEventReceive(EventData eventData);
        bool OnOperationResponse(OperationResponse operationResponse);
        bool OnStatusChanged(StatusCode statusCode);
        void OnUpdate();
    }
}
