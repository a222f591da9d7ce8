using System.IO;
using System.Text;

/// <summary>
/// 编码为 UTF-8 的 StringWriter，序列化存档时 XML 声明写 utf-8。
/// </summary>
public class StringUTF8Writer : StringWriter
{
    public override Encoding Encoding
    {
        get { return Encoding.UTF8; }
    }
}
