/*
 * State used while a connection is pending. It only reacts to status changes: Connect moves the
 * game to connected, and the five disconnect statuses move it to disconnected, each returning
 * true. Any other status, every event and every operation response returns false, because nothing
 * else is expected before the link is up.
 */
using System;
using ExitGames.Client.Photon;

namespace MMO.Client.Unity.GameStates
{
    public class WaitingForConnect : IGameState
    {
        NetGame         m_game;

        public static IGameState Create(NetGame game)
        {
            return new WaitingForConnect(game);
        }

        public GameState State { get { return GameState.WaitForConnect; } }

        protected WaitingForConnect(NetGame game)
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
            // Connect and the disconnect statuses are the only ones consumed; for example, a
            // status outside these cases returns false and leaves the game in this state.
            switch (statusCode)
            {
                case StatusCode.Connect:
                    m_game.SetConnected();
                    break;

                case StatusCode.DisconnectByServer:
                case StatusCode.DisconnectByServerLogic:
                case StatusCode.DisconnectByServerUserLimit:
                case StatusCode.Disconnect:
                case StatusCode.Exception:
                    m_game.SetDisconnected(statusCode);
                    break;

                default:
                    return false;
            }
            return true;
        }

    }
}
