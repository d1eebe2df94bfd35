/*
 * Idle state that ignores everything: activation, deactivation and update do nothing, and every
 * event, operation response and status change returns false as unhandled.
 */
using ExitGames.Client.Photon;
using MMO.Common.Operations;

namespace MMO.Client.Unity.GameStates
{
    public class Disconnected : IGameState
    {
        NetGame         m_game;

        public static IGameState Create(NetGame game)
        {
            return new Disconnected(game);
        }

        public GameState State { get { return GameState.Disconnected; } }

        protected Disconnected(NetGame game)
        {
            m_game = game;
        }

        public void OnActivate()
        {
        }

        public void OnDeactivate()
        {
        }

        public void OnUpdate()
        {
        }

        public bool OnEventReceive(EventData eventData)
        {
            return false;
        }

        public bool OnOperationResponse(OperationResponse operationResponse)
        {
            return false;
        }

        public bool OnStatusChanged(StatusCode statusCode)
        {
            return false;
        }
    }
}
