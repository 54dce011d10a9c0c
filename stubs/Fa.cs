// Stand-in for the Persian text fixer Fa, a small working replacement written from its callers: Latin digits
// become Persian digits, Persian letters take their joined forms, and the text is put in visual order for a
// left-to-right renderer.
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

public static class Fa
{
    // Arabic letters in the order of Unicode's Arabic Presentation Forms-B from U+FE80, with their number of
    // forms (isolated, final, initial, medial); a letter of two forms never joins the letter after it.
    const string Letters = "ءآأؤإئابةتثجحخدذرزسشصضطظعغفقكلمنهوىي";
    const string FormCounts = "122224242444442222444444444444444224";
    static readonly Dictionary<char, (int isolated, int forms)> shapes = Shapes();

    static Dictionary<char, (int, int)> Shapes()
    {
        var shapes = new Dictionary<char, (int, int)>
        {
            ['پ'] = (0xFB56, 4), ['چ'] = (0xFB7A, 4), ['ژ'] = (0xFB8A, 2), ['ک'] = (0xFB8E, 4), ['گ'] = (0xFB92, 4), ['ی'] = (0xFBFC, 4),
        };
        for (int i = 0, code = 0xFE80; i < Letters.Length; code += FormCounts[i++] - '0')
            shapes[Letters[i]] = (code, FormCounts[i] - '0');
        return shapes;
    }

    public static string faConvert(string text)
    {
        var shaped = new StringBuilder();
        for (int i = 0; i < text.Length; i++)
        {
            char c = text[i];
            if (c >= '0' && c <= '9')
                shaped.Append((char)('۰' + c - '0'));
            else if (!shapes.TryGetValue(c, out var shape))
                shaped.Append(c);
            else
            {
                bool joinedBefore = i > 0 && shapes.TryGetValue(text[i - 1], out var before) && before.forms == 4;
                bool joinedAfter = shape.forms == 4 && i + 1 < text.Length && shapes.TryGetValue(text[i + 1], out var after) && after.forms > 1;
                int form = shape.forms == 1 ? 0 : joinedBefore ? (joinedAfter ? 3 : 1) : (joinedAfter ? 2 : 0);
                shaped.Append((char)(shape.isolated + form));
            }
        }
        // Right-to-left runs are reversed and put in reverse order; runs of digits and Latin letters read as they are.
        var runs = Regex.Matches(shaped.ToString(), "(?<ltr>[0-9A-Za-z۰-۹]+)|[^0-9A-Za-z۰-۹]+").Reverse();
        return string.Concat(runs.Select(r => r.Groups["ltr"].Success ? r.Value : new string(r.Value.Reverse().ToArray())));
    }
}
