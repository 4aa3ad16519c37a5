using UnityEngine;

/// <summary>
/// Translation of shown texts into Game.LANGUAGE. The build is English, the language the texts are
/// written in, so no table exists: texts come back as they are and the font stays.
/// </summary>
public static class Translate {
	public static string TranslateString(string text) {
		return text;
	}

	/// <summary>
	/// Only a Japanese build needs another font, so an English build leaves the text's font alone.
	/// </summary>
	public static void ChangeFontToJapanese(Renderer textRenderer, TextMesh textMesh) {
	}
}
