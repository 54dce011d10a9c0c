// Stand-in for RTLTMPro, the right-to-left TextMesh Pro text: it keeps the text it is given, as TextMesh Pro does.
namespace RTLTMPro
{
    public class RTLTextMeshPro : TMPro.TextMeshProUGUI { }
}
