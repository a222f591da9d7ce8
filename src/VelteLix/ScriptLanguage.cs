namespace VelteLix
{
	/// <summary>
	/// 文本的语言，名字即文本文件名（Resources/Scripts/语言.txt）。
	/// </summary>
	public enum ScriptLanguage
	{
		Chinese,
		English,
		Arabic
	}
}
