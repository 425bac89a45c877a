/*
 * Loads the UI fonts from Resources once, in Start. The language-dependent set (Font12, Font14,
 * Font15, Font14Bold) follows cDeviceManager.Language: Korean fonts for GUK and English fonts for
 * everything else. LoadFont then always fills a separate English set. Every property returns null
 * until Start has run, and also if a resource path does not resolve.
 */
using UnityEngine;

public class cFontManager : MonoBehaviour
{
	/// <summary>
	/// This field is public, so other code can assign it directly, bypassing the lookup in
	/// instance.
	/// </summary>
	public static cFontManager s_Instance;

    Font m_Font12;
    Font m_Font14;
    Font m_Font15;
    Font m_Font14Bold;
    Font m_Font12English;
    Font m_Font14English;
    Font m_Font15English;
    Font m_Font14BoldEnglish;

    public static cFontManager instance
    {
        get
        {
            if (null == s_Instance)
            {
                s_Instance = FindObjectOfType(typeof(cFontManager)) as cFontManager;
            }

            if (null == s_Instance)
            {// 없을경우 씬에 생성
                GameObject container = new GameObject("cFontManager");
                s_Instance = container.AddComponent(typeof(cFontManager)) as cFontManager;
            }

            return s_Instance;
        }
    }

    // Use this for initialization
    void Start()
    {
        CobDebug.Log("cFontManager Start");
        // Reading Language here resolves and caches the device locale if nothing has read it yet.
        switch (cDeviceManager.Language)
        {
            case LanguageType.GUK:
                LoadKoreanFont();
                break;
            case LanguageType.English:
                LoadEnglishFont();
                break;
            default:
                LoadEnglishFont();
                break;
        }

        // The English set loads after the language set and regardless of language, so a Korean UI
        // still has the Segoe fonts available through the English properties.
        LoadFont();
    }

    private void LoadFont()
    {
        m_Font12English = (Font)Resources.Load("Fonts/en/SEGOUI12", typeof(Font));

		// TEST 해상도 변경 작업으로 게임의 UI 갯수에 4배적용
		// 16으로 하면 64로 폰트가 어짜피 kerning 되서 문제 없지만 
		// TextMesh는 kerning을 안하기 때문에 clamp 됨.
		// 14로 수정
        m_Font14English = (Font)Resources.Load("Fonts/en/SEGOUI14", typeof(Font));
        // Font15English loads the 14-size asset, the same one as Font14English.
        m_Font15English = (Font)Resources.Load("Fonts/en/SEGOUI14", typeof(Font));
        m_Font14BoldEnglish = (Font)Resources.Load("Fonts/en/SEGOEUIB14", typeof(Font));
    }

    void LoadEnglishFont()
    {
        m_Font12 = (Font)Resources.Load("Fonts/en/SEGOUI12", typeof(Font));
		m_Font14 = (Font)Resources.Load("Fonts/en/SEGOUI14", typeof(Font));
		// As in the English-only set, Font15 loads the 14-size asset.
		m_Font15 = (Font)Resources.Load("Fonts/en/SEGOUI14", typeof(Font));
        m_Font14Bold = (Font)Resources.Load("Fonts/en/SEGOEUIB14", typeof(Font));		
    }

    void LoadKoreanFont()
    {
        m_Font12 = (Font)Resources.Load("Fonts/ko/NanumGothic12", typeof(Font));
        // In the Korean set, Font14 and Font15 both load the 12-size asset; only the bold font
        // uses a 14-size file.
        m_Font14 = (Font)Resources.Load("Fonts/ko/NanumGothic12", typeof(Font));
        m_Font15 = (Font)Resources.Load("Fonts/ko/NanumGothic12", typeof(Font));
        m_Font14Bold = (Font)Resources.Load("Fonts/ko/NanumGothicBold14", typeof(Font));
    }

    public Font Font12 { get { return m_Font12; } }
    public Font Font14 { get { return m_Font14; } }
    public Font Font15 { get { return m_Font15; } }
    public Font Font14Bold { get { return m_Font14Bold; } }
    public Font Font12English { get { return m_Font12English; } }
    public Font Font14English { get { return m_Font14English; } }
    public Font Font15English { get { return m_Font15English; } }
    public Font Font14BoldEnglish { get { return m_Font14BoldEnglish; } }
}
