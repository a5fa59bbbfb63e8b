/*
 * Sends chat input and shows incoming and outgoing chat through a sibling ChatHandler on the same
 * game object. Input starting with '@' goes out as a private message to the name after it, and
 * anything else goes out as a world message. The send callbacks turn each MessageResponse into a
 * chat line. Incoming world and private messages arrive through static ChatModule events, which
 * stay subscribed from construction until BeforeRemoved.
 */
using System;
using VikingEngine;

using GameShared;
using GameShared.Components;

using Client.Modules;

namespace Client.Components
{
    class ChatClientHandler : Component
    {
        /// <summary>
        /// Null until Start runs; the receive handlers check it before adding a line.
        /// </summary>
        ChatHandler chatHandler;

        /// <summary>
        /// Subscribes to static events in the constructor, so messages can arrive before Start has
        /// set chatHandler; those are not shown.
        /// </summary>
        public ChatClientHandler() : base()
        {
            ChatModule.OnPrivateMessageReceive += Client_OnPrivateMessageReceive;
            ChatModule.OnWorldMessageReceive += Client_OnWorldMessageReceive;
        }

        public override void Start()
        {
            chatHandler = GameObject.GetComponent<ChatHandler>();
            base.Start();
        }

        public override void BeforeRemoved()
        {
            // The events are static, so without removing the handlers they would keep this
            // component referenced and keep calling it after it leaves the object.
            ChatModule.OnPrivateMessageReceive -= Client_OnPrivateMessageReceive;
            ChatModule.OnWorldMessageReceive -= Client_OnWorldMessageReceive;
            base.BeforeRemoved();
        }

        private void Client_OnWorldMessageReceive(string sender, string message)
        {
            chatHandler?.AddMessage($"[{sender}]: {message}", MessageType.World);
        }

        private void Client_OnPrivateMessageReceive(string sender, string message)
        {
            chatHandler?.AddMessage($"[{sender}]: {message}", MessageType.PM);
        }

        public void ParseAndSendMessage(string m)
        {
            if (m == "") return;

            if (m[0] == '@')
            {
                // Example: "@bob hi there" splits into "@bob", "hi" and "there", giving recipient
                // "bob", startIndex 5 and message "hi there". The message is cut from the original
                // string, so its own spaces survive. "@bob" alone has one part and is dropped.
                string[] parts = m.Split(' ');
                if (parts.Length <= 1) return;
                string recipient = parts[0].Substring(1);
                int startIndex = parts[0].Length + 1;
                string message = m.Substring(startIndex);
                ChatModule.SendPrivate(recipient, message, PMCallback);
            }
            else
            {
                ChatModule.SendWorld(m, WorldCallback);
            }
        }

        public void PMCallback(string receiver, string message, MessageResponse response)
        {
            // Failures become red System lines; only Succeeded echoes the sent text, as a PM line
            // naming the receiver.
            switch (response)
            {
                case MessageResponse.RecipientNotFound:
                    chatHandler.AddMessage($"Recipient '{receiver}' not found.", MessageType.System);
                    break;
                case MessageResponse.CantSendToSelf:
                    chatHandler.AddMessage($"Can't send pm to yourself.", MessageType.System);
                    break;
                case MessageResponse.BackendFailure:
                    chatHandler.AddMessage($"Something went wrong when trying to send. We're sowwy. :(", MessageType.System);
                    break;
                case MessageResponse.RecipientOffline:
                    chatHandler.AddMessage($"Recipient '{receiver}' isn't online and won't receive your message.", MessageType.System);
                    break;
                case MessageResponse.Succeeded:
                    chatHandler.AddMessage($"To [{receiver}]: {message}", MessageType.PM);
                    break;
            }
        }

        private void WorldCallback(string receiver, string message, MessageResponse response)
        {
            // A successful world send adds no line here; every other response gets the same
            // generic failure line.
            switch (response)
            {
                case MessageResponse.Succeeded:
                    break;
                default:
                    chatHandler.AddMessage($"Something went wrong when trying to send. We're sowwy. :(", MessageType.System);
                    break;
            }
        }
    }
}
