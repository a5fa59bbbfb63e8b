/*
 * Draws the bottom-left chat panel: a log area above a 40-unit input strip, both inside a 650x450
 * background. SetInputField hides a /login password and shows only the end of the typed text.
 * AddLine keeps the newest ten lines under a lock and rebuilds the log text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VikingEngine;
using VikingEngine.UI;
using VikingEngine.UI.Elements;

namespace Client.UI
{
	public class ChatWindowUI : UIImage
	{
		const int MAX_MESSAGES = 10;
		const int MAX_INPUT_CHARACTERS_SHOWN = 29;

		bool Chatting
		{
			get
			{
				return GameShared.ChatRespectingInput.ChatMode;
			}
		}

		Color BackgroundColor
		{
			get
			{
				return new Color(28, 18, 24, Chatting ? (byte)150 : (byte)95);
			}
		}
		Color TextFieldColor
		{
			get
			{
				return new Color(10, 7, 9, Chatting ? (byte)200 : (byte)180);
			}
		}

		/// <summary>
		/// These read CanvasSize, so the constructor must set CanvasSize before it creates the
		/// child elements.
		/// </summary>
		float width { get => CanvasSize.X; }
		float height { get => CanvasSize.Y; }
		float textInputHeight { get => 40; }
		int fontSize { get => 13; }
		int textLineHeight { get => 20; }
		string fontName { get => "fonts/Jamma 8x8"; }
		int textPadding { get => 15; }

		UIText inputField;
		UIText chatLog;


		UIImage inputFieldBackground;
		UIImage chatLogBackground;

		public void SetInputField(string text)
		{
			// A trailing "_" is the cursor added by ChatInput. It is removed before masking and
			// put back afterwards.
			bool underscore = text.EndsWith("_");
			if (underscore) text = text.Substring(0, text.Length - 1);
			string[] split = text.Split(' ');
			if (split[0] == "/login")
			{
				if (split.Length >= 3)
				{
					// Masks the third word, so "/login bob pass_" shows as "/login bob ****_".
					split[2] = new string('*', split[2].Length);
				}
			}
			text = string.Join(' ', split);
			if (underscore) text += "_";

			// Keeps only the last 29 characters, so long input scrolls and the cursor end stays
			// visible. A 40-character text shows from its 12th character on.
			inputField.Text = new string(text.Reverse().Take(MAX_INPUT_CHARACTERS_SHOWN).Reverse().ToArray());
		}

		Queue<string> chatLines = new Queue<string>();
		object lineLock = new object();
		public void AddLine(string text)
		{
			// The lock keeps the enqueue, trim and rebuild together, and apart from Clear
			// replacing the queue.
			lock (lineLock)
			{
				chatLines.Enqueue(text);
				// Adding the eleventh line pushes out the oldest, so ten remain.
				if (chatLines.Count > MAX_MESSAGES)
					chatLines.Dequeue();

				chatLog.Text = string.Join("\n", chatLines.ToArray());
			}
		}

		public void Clear()
		{
			lock (lineLock)
			{
				chatLines = new Queue<string>();
				chatLog.Text = "";
			}
		}

		public ChatWindowUI()  : base() {
			Anchor = UIAnchor.Bottom_Left;
			ImageName = "white";
			Color = BackgroundColor;
			CanvasSize = new Vector2(650, 450);
			LocalAnchorPosition = Vector2.Zero;
			Layer = UILayer.A;

			CreateInputField();
			CreateChatlog();
		}

		public void CreateInputField() {
			inputFieldBackground = new UIImage();
			AddChild(inputFieldBackground);
			inputFieldBackground.Anchor = UIAnchor.Bottom_Center;
			inputFieldBackground.ImageName = "white";
			inputFieldBackground.Color = TextFieldColor;
			inputFieldBackground.CanvasSize = new Vector2(width, textInputHeight);
			inputFieldBackground.LocalAnchorPosition = Vector2.Zero;

			inputField = new UIText();
			inputFieldBackground.AddChild(inputField);
			inputField.FontName = fontName;
			inputField.Anchor = UIAnchor.Center_Left;
			inputField.LocalAnchorPosition = new Vector2(textPadding, 0);
			inputField.FontSize = fontSize;
			inputField.Color = GameShared.GameColors.White;
		}

		public void CreateChatlog() {
			chatLogBackground = new UIImage();
			AddChild(chatLogBackground);
			chatLogBackground.ImageName = "white";
			chatLogBackground.Anchor = UIAnchor.Top_Center;
			chatLogBackground.Color = BackgroundColor;
			// The log fills the space left above the input strip: 450 - 40 = 410 high.
			chatLogBackground.CanvasSize = new Vector2(width, height - textInputHeight);
			chatLogBackground.LocalAnchorPosition = Vector2.Zero;

			chatLog = new UIText();
			chatLogBackground.AddChild(chatLog);
			chatLog.Anchor = UIAnchor.Bottom_Left;
			chatLog.LocalAnchorPosition = new Vector2(textPadding, -20);
			chatLog.FontSize = fontSize;
			chatLog.FontName = fontName;
			chatLog.Color = GameShared.GameColors.White;
			chatLog.Text = "";
			chatLog.WrapWidth = width - textPadding;
			chatLog.Align = UIText.TextAlign.Left;
			chatLog.MaxLines = MAX_MESSAGES;
			chatLog.LineSpacing = textLineHeight;
			chatLog.MaxLineMode = UIText.MaxLineModes.Bottom;
		}
	}
}
