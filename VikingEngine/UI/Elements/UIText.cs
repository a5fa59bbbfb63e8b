/*
 * Text element that lays out its string into colored, wrapped lines and sizes itself to fit. Every
 * layout-affecting setter reruns CalcWrapSizeColors. That method splits the text at inline hex
 * color tags and breaks it into words. It wraps words, and overlong words character by character,
 * at WrapWidth, applies the MaxLines limit and sets CanvasSize from the measured result. The
 * stored lines are drawn twice per frame, once as a single-color drop shadow and once in their tag
 * colors, with each line shifted by the alignment.
 */
using System;

using System.Text.RegularExpressions;
using System.Linq;
using System.Collections.Generic;

namespace VikingEngine.UI.Elements
{
	public class UIText : UIBase
	{
		public enum TextAlign
		{
			Left,
			Center,
			Right
		}

		public TextAlign Align { get; set; } = TextAlign.Left;

		private float TextAlignOffset
		{
			get
			{
				switch (Align)
				{
					case TextAlign.Left: return 0;
					case TextAlign.Center: return 0.5f;
					case TextAlign.Right: return 1;
				}
				return 0;
			}
		}

		// Text generation properties

		private string _text = "";
		public string Text
		{
			get => _text;
			// Each change redoes wrapping and resets CanvasSize, so setting several properties
			// repeats the layout once per property.
			set { _text = value; CalcWrapSizeColors(); }
		}

		private int _fontSize = 32;
		public int FontSize
		{ 
			get => _fontSize;
			set { _fontSize = value; CalcWrapSizeColors(); }
		}
		private float FontScale
		{
			get
			{
				// Glyphs are measured and drawn at this scale; a FontSize twice
				// UISettings.ReferenceFontSize gives a scale of 2.
				return _fontSize / (float)UISettings.ReferenceFontSize;
			}
		}

		private float _lineSpacing = 5;
		public float LineSpacing
		{
			get => _lineSpacing;
			set { _lineSpacing = value; CalcWrapSizeColors(); }
		}

		private int _maxLines = 0;
		public int MaxLines
		{
			get => _maxLines;
			// Zero or below means no limit.
			set { _maxLines = value; CalcWrapSizeColors(); }
		}
		public enum MaxLineModes
		{
			Top,
			Bottom
		}
		private MaxLineModes _maxLineMode = MaxLineModes.Top;
		public MaxLineModes MaxLineMode
		{
			get => _maxLineMode;
			set { _maxLineMode = value; CalcWrapSizeColors(); }
		}

		private string _fontName = "";
		public string FontName 
		{
			get
			{
				return _fontName;
			}
			set
			{
				_fontName = value;
				// A new font changes every measured width, so layout reruns after loading.
				Font = Engine.Provider.LoadFont(_fontName);
				CalcWrapSizeColors();
			}
		}

		private object Font { get; set; }

		private Color _color = VikingEngine.Color.Black;
		public Color Color
		{ 
			get => _color;
			// This color is prepended as the first color tag during layout, so changing it reruns
			// layout to restyle the untagged leading text.
			set { _color = value; CalcWrapSizeColors(); }
		}

		// Drop shadow

		public Vector2 DropShadowOffset { get; set; } = Vector2.Zero;
		public Color DropShadowColor { get; set; } = VikingEngine.Color.Transparent;

		private float _wrapWidth = 0;

		public float WrapWidth 
		{ 
			get => _wrapWidth;
			// Zero or below disables wrapping; a positive width also becomes the element's minimum
			// width.
			set { _wrapWidth = value; CalcWrapSizeColors(); }
		}

		// Pesky types

		class ColoredText
		{
			public readonly string text;
			public readonly Color color;

			public ColoredText(string text, Color color)
			{
				this.text = text;
				this.color = color;
			}
		}

		class ColoredTextLine
		{
			List<ColoredText> texts = new List<ColoredText>();

			public ColoredText[] Texts 
			{
				get => texts.ToArray();
			}

			public string Text { get => string.Join("", texts.Select(t => t.text)); }

			private void AddText(string str, Color color)
			{
				texts.Add(new ColoredText(str, color));
			}

			public void AddWordWithSpace(string str, Color color)
			{
				// A space separates pieces only after the line's first piece, so this adds exactly
				// what WithWord measured.
				texts.Add(new ColoredText((Text == "" ? "" : " ") + str, color));
			}

			public string WithWord(string word)
			{
				// Previews the line with the word appended, so its width can be measured before
				// the word is committed.
				return Text + (Text == "" ? "" : " ") + word;
			}
		}

		class RenderText
		{
			List<ColoredTextLine> lines = new List<ColoredTextLine>();

			public ColoredTextLine[] Lines
			{
				get => lines.ToArray();
			}

			public string Text { get => string.Join("\n", lines.Select(t => t.Text)); }

			public void AddTextLine(ColoredTextLine line)
			{
				lines.Add(line);
			}

			public void ApplyLimit(int max, MaxLineModes mode)
			{
				if (max > 0)
				{
					if (mode == MaxLineModes.Top) lines = lines.Take(max).ToList();
					else if (mode == MaxLineModes.Bottom) lines = lines.AsEnumerable().Reverse().Take(max).Reverse().ToList();
				}
			}
		}

		// Implementation

		const string ColorTagPattern = "<([\\da-fA-F]{6,8})>";
		RenderText renderText = new RenderText();

		public Vector2 MeasureTextScreenSize(string text)
		{
			return Engine.Provider.GetFontSize(Font, text) * FontScale;
		}

		public Vector2 MeasureTextCanvasSize(string text)
		{
			return UISettings.ScreenToCanvas(MeasureTextScreenSize(text));
		}

		private void CalcWrapSizeColors()
		{
			float maxWidth = WrapWidth > 0 ? WrapWidth : float.MaxValue;

			// Prepending the current Color as a tag makes the capture split alternate. For
			// example, <c>Hi <FF0000>there splits into an empty entry, c, "Hi ", FF0000 and
			// "there", so odd indices are colors and each following entry is the text in that
			// color. Tags take 6 to 8 hex digits.
			string[] segments = Regex.Split("<" + Color.HexRGBA + ">" + Text, ColorTagPattern);
			
			// Split the contents into words

			RenderText text = new RenderText();
			Color currentColor;
			ColoredTextLine line = new ColoredTextLine();

			// Starts at 1 and steps by 2 to pair each color with its text at i + 1, skipping the
			// leading empty entry; a color change alone does not start a new line.
			for (int i = 1; i < segments.Length; i += 2)
			{
				currentColor = VikingEngine.Color.FromHex(segments[i]);

				string str = segments[i + 1];

				string[] lines = str.Split('\n');
				for (int lineId = 0; lineId < lines.Length; lineId++)
				{
					// A newline closes the current line only if that line holds something, so
					// consecutive newlines produce no blank lines.
					if (lineId > 0 && line.Texts.Length > 0)
					{
						text.AddTextLine(line);
						line = new ColoredTextLine();
					}
					string lineStr = lines[lineId];

					string[] words = lineStr.Split(' ');
					foreach (string word in words)
					{
						// The word doesn't fit on the current line, so that line is closed and the
						// word starts a fresh one.
						if (MeasureTextCanvasSize(line.WithWord(word)).X > maxWidth)
						{
							text.AddTextLine(line);
							line = new ColoredTextLine();
							
							string remainingWord = word;

							// Grows a prefix one character at a time until it overflows the empty
							// line. It then keeps the prefix one shorter, at least one character,
							// as its own line and restarts on the rest. For example, with room for
							// 3 characters, abcdefg yields the lines abc and def, and g stays on
							// the open line.
							for (int i2 = 1; i2 <= remainingWord.Length; i2++)
							{
								string subWord = remainingWord.Substring(0, i2);
								if (MeasureTextCanvasSize(line.WithWord(subWord)).X > maxWidth)
								{
									subWord = remainingWord.Substring(0, Math.Max(1, i2 - 1));
									line.AddWordWithSpace(subWord, currentColor);
									text.AddTextLine(line);
									line = new ColoredTextLine();

									remainingWord = remainingWord.Substring(subWord.Length);
									// This resets to 0 and then the loop's ++ runs, so the next
									// candidate substring has length 1.
									i2 = 0;
									continue;
								}

								// The whole remainder fits, so it stays on the open line for the
								// following words.
								if (subWord == remainingWord)
								{
									line.AddWordWithSpace(subWord, currentColor);
								}
							}
						}
						else
						{
							line.AddWordWithSpace(word, currentColor);
						}
					}
				}

				
			}

			// Keeps the last line, which no newline or overflow closed.
			if (line.Texts.Length > 0)
			{
				text.AddTextLine(line);
			}

			renderText = text;
			// The limit is applied before measuring, so the element's size matches only the kept
			// lines.
			renderText.ApplyLimit(MaxLines, MaxLineMode);

			// Counts the gaps between lines; for example, three lines give 2, which adds 2 times
			// LineSpacing along Vector2.Down to the measured size.
			int lineCount = renderText.Text.Split('\n').Length - 1;
			Vector2 outSize = MeasureTextCanvasSize(text.Text) + Vector2.Down * LineSpacing * lineCount;

			// The width is at least WrapWidth, so alignment spans the whole wrap box even when the
			// text is narrower.
			if (WrapWidth > 0) CanvasSize = new Vector2(Mathf.Max(outSize.X, WrapWidth), outSize.Y);
			else CanvasSize = outSize;
		}

		public override void Draw(EngineProvider provider)
		{
			if (Text != null)
			{
				// The shadow pass ignores tag colors and draws every piece in DropShadowColor at
				// the offset.
				DrawText(provider, ScreenRect.Position + DropShadowOffset, DropShadowColor, false, LayerDepth);
				// The main pass gets a depth larger by 1/(HighestFamilyIndex + 1) than the shadow
				// pass.
				DrawText(provider, ScreenRect.Position, Color, true, LayerDepth + (1.0f / (HighestFamilyIndex + 1)));
			}

			base.Draw(provider);
		}

		private void DrawText(EngineProvider provider, Vector2 screenPos, Color defaultColor, bool useColorTags, float layerdepth)
		{
			float x = screenPos.X;
			float y = screenPos.Y;
			foreach (ColoredTextLine line in renderText.Lines)
			{
				Vector2 wholeLineLength = MeasureTextScreenSize(line.Text);
				float align = TextAlignOffset;
				x = screenPos.X + ScreenRect.Size.X * align - wholeLineLength.X * align;
				foreach (ColoredText t in line.Texts)
				{
					Color color = useColorTags ? t.color : defaultColor;
					provider.DrawText(Font, t.text, new Vector2(x, y), color, 0, Vector2.Zero, FontScale, SpriteRenderer.SpriteEffects.None, layerdepth);

					Vector2 wordLength = MeasureTextScreenSize(t.text);
					// Pieces of one line are laid end to end by their measured width, so
					// differently colored pieces sit side by side.
					x += wordLength.X;
				}
				// Advances by the line height plus LineSpacing converted from canvas to screen
				// units, which matches the spacing used when sizing.
				y += wholeLineLength.Y + UISettings.CanvasToScreen(Vector2.Down * LineSpacing).Y;
			}
		}
	}
}
