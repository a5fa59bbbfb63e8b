/*
 * Owns the chat window: Start creates it and adds it to the scene, and AddMessage prefixes each
 * line with a colour tag chosen by MessageType. A coroutine forwards ServerChat messages into the
 * window once the ServerChat instance exists. It also keeps a name-to-handler table that
 * TriggerCommand dispatches into from text such as "/name args".
 */
using VikingEngine;

using System;
using System.Collections.Generic;
using System.Linq;

using Client.UI;
using GameShared;
using GameShared.Components;

namespace Client.Components
{
    public class ChatHandler : Component
    {
        public int MaxDisplayedMessages => 10;
        public ChatWindowUI ChatWindow { get; private set; }
        public string Text { get; private set; } = "";

        private Dictionary<string, CommandHandler> commands = new Dictionary<string, CommandHandler>();

        public string[] Commands => commands.Select(p => p.Key).ToArray();

        public override void Start()
        {
            ChatWindow = new ChatWindowUI();
            GameObject.Scene.AddUIElement(ChatWindow);
            StartCoroutine(FindServerChatCoroutine());
            base.Start();
        }

        public void AddCommand(string command, CommandHandler handler)
        {
            // Dictionary.Add throws ArgumentException if the name is already registered.
            commands.Add(command, handler);
        }

        public void TriggerCommand(string msg)
        {
            // The first character is dropped whatever it is. For example, "/give sword 2" gives
            // command "give" and args "sword 2", rejoined with single spaces.
            string[] parts = msg.Substring(1).Split(' ');
            string command = parts[0];
            string args = string.Join(" ", parts.Skip(1));
            if (commands.ContainsKey(command))
            {
                commands[command](this, command, args);
            }
            else
            {
                AddMessage($"Unknown command /{command}", MessageType.System);
            }
        }

        public delegate void CommandHandler(ChatHandler handler, string command, string args);

        public void AddMessage(string message, MessageType type)
        {
            // Types not listed below, and World, stay white.
            Color color = GameColors.White;
            switch (type)
            {
                case MessageType.PM:
                    color = GameColors.Blue;
                    break;
                case MessageType.World:
                    color = GameColors.White;
                    break;
                case MessageType.Party:
                    color = GameColors.Yellow;
                    break;
                case MessageType.Clan:
                    color = GameColors.Purple;
                    break;
                case MessageType.Global:
                    color = GameColors.Green;
                    break;
                case MessageType.System:
                    color = GameColors.Red;
                    break;
            }

            // Needs Start to have created ChatWindow; the line is "<", the hex RGBA colour and ">"
            // followed by the text.
            ChatWindow.AddLine("<"+color.HexRGBA+ ">" +message);
        }

        public void Clear()
        {
            ChatWindow.Clear();
        }

        private System.Collections.IEnumerator FindServerChatCoroutine()
        {
            // ServerChat.I may not exist yet when Start runs, so subscribing waits for it; the
            // subscription is made once.
            yield return new WaitUntil(() => ServerChat.I != null);
            ServerChat.I.MessageReceived += (string msg, MessageType type) =>
            {
                AddMessage(msg, type);
            };
        }
    }
}
