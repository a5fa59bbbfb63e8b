/*
 * Turns key presses into chat text. Enter toggles the shared ChatRespectingInput.ChatMode flag.
 * While chat mode is on, each frame handles Backspace, Caps Lock or at most one mapped key. Enter
 * sends the text as a command when it starts with "/" and as a message otherwise. Every change to
 * CurrentText is pushed straight into the chat window's input field.
 */
using Client.Components;
using Client.Modules;
using GameShared;
using System;
using System.Collections.Generic;
using VikingEngine;

namespace Client
{
	public class ChatInput : Component
	{
		private ChatHandler chatHandler;

		bool GetShiftDown
		{
			get
			{
				return Engine.Input.Key(Keys.LeftShift) || Engine.Input.Key(Keys.RightShift) || CapsLock;
			}
		}

		bool GetAltGRDown
		{
			get
			{
				return Engine.Input.Key(Keys.LeftControl) && Engine.Input.Key(Keys.RightAlt);
			}
		}

		/// <summary>
		/// Shift or Caps Lock gives 1, AltGr (left Control with right Alt) gives 2, and anything
		/// else gives 0. Shift wins when both are held.
		/// </summary>
		int GetModifier
		{
			get
			{
				if (GetShiftDown) return 1;
				else if (GetAltGRDown) return 2;
				else return 0;
			}
		}

		private string _currentText;
		public string CurrentText
		{
			get => _currentText;
			set
			{
				_currentText = value;
				// In chat mode a "_" is appended as a cursor. The null checks let the constructor
				// set the text before Start has found the ChatHandler.
				chatHandler?.ChatWindow?.SetInputField(_currentText + (ChatRespectingInput.ChatMode ? "_" : ""));
			}
		}

		bool CapsLock { get; set; }

		/// <summary>
		/// Each string holds one character per modifier: index 0 plain, index 1 with Shift or Caps
		/// Lock, index 2 with AltGr.
		/// </summary>
		private static Dictionary<Keys, string> KeyToChar = new Dictionary<Keys, string>()
			{
				{ Keys.A, "aA" },
				{ Keys.B, "bB" },
				{ Keys.C, "cC" },
				{ Keys.D, "dD" },
				{ Keys.E, "eE€" },
				{ Keys.F, "fF" },
				{ Keys.G, "gG" },
				{ Keys.H, "hH" },
				{ Keys.I, "iI" },
				{ Keys.J, "jJ" },
				{ Keys.K, "kK" },
				{ Keys.L, "lL" },
				{ Keys.M, "mMµ" },
				{ Keys.N, "nN" },
				{ Keys.O, "oO" },
				{ Keys.P, "pP" },
				{ Keys.Q, "qQ" },
				{ Keys.R, "rR" },
				{ Keys.S, "sS" },
				{ Keys.T, "tT" },
				{ Keys.U, "uU" },
				{ Keys.V, "vV" },
				{ Keys.W, "wW" },
				{ Keys.X, "xX" },
				{ Keys.Y, "yY" },
				{ Keys.Z, "zZ" },
				{ Keys.Space, " " },
				{ Keys.D0, "0=}" },
				{ Keys.D1, "1!" },
				{ Keys.D2, @"2""@" },
				{ Keys.D3, "3#£" },
				{ Keys.D4, "4¤$" },
				{ Keys.D5, "5%€" },
				{ Keys.D6, "6&" },
				{ Keys.D7, "7/{" },
				{ Keys.D8, "8([" },
				{ Keys.D9, "9)]" },
				{ Keys.OemComma, ",;" },
				{ Keys.OemPeriod, ".:" },
			};

		public override void Start()
		{
			chatHandler = GameObject.GetComponent<ChatHandler>();
			base.Start();
		}
		public ChatInput() : base() {
			CurrentText = "";
			CapsLock = false;
		}

		void ExitChatMode()
		{
			ChatRespectingInput.ChatMode = false;
			CurrentText = "";
		}

		void EnterChatMode()
		{
			ChatRespectingInput.ChatMode = true;
			// Assigning the text to itself makes the setter redraw the field with the cursor.
			CurrentText = CurrentText;
		}

		public override void Update()
		{
			if (ChatRespectingInput.ChatMode)
			{
				if (Engine.Input.KeyDown(Keys.Escape))
				{
					ExitChatMode();
				}
				if (Engine.Input.KeyDown(Keys.Enter))
				{
					if (CurrentText.StartsWith("/"))
					{
						chatHandler.TriggerCommand(CurrentText);
					}
					else
					{
						GameObject.GetComponent<ChatClientHandler>().ParseAndSendMessage(CurrentText);
					}
					ExitChatMode();
				}
				else if (Engine.Input.KeyAny())
				{
					CheckKeystrokes();
				}

			}
			else
			{
				if (Engine.Input.KeyDown(Keys.Enter))
				{
					EnterChatMode();
				}
			}

			base.Update();
		}

		public void CheckKeystrokes()
		{
			if (Engine.Input.KeyTurbo(Keys.Back))
			{
				if (CurrentText.Length >= 1)
				{
					CurrentText = CurrentText.Substring(0, CurrentText.Length - 1);
				}
			}
			else if (Engine.Input.KeyDown(Keys.CapsLock)) {
				CapsLock = !CapsLock;
			}
			else {
				// Returns after the first matching entry, so only one character is typed per
				// frame.
				foreach (var entry in KeyToChar) {
					if (Engine.Input.KeyTurbo(entry.Key)) 
					{
						InterpretKey(entry.Key, GetModifier);
						return;
					}
				}
			}
		}

		public void InterpretKey(Keys key, int modifier) {
			// Nothing is appended when the key has no character for this modifier. Keys.A with
			// AltGr asks for index 2 of "aA", whose length is 2, so 1 < 2 and nothing is added.
			if (!(KeyToChar[key].Length - 1 < modifier))
				CurrentText += KeyToChar[key][modifier].ToString();
		}
	}
}
