using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows a long list through a few reused item widgets: the UIWidget children of this object,
/// which sits in m_scrollView. Data item i is laid out at column i % m_columnLimit, line
/// i / m_columnLimit: columns step by m_lerpPosX and lines by m_lerpPosY (a horizontal list swaps
/// the two). As the scroll view's transform moves away from where it stood at the first Init, the
/// widgets of the lines scrolled past are moved on to show the next items; item i always uses
/// widget i % widget count. A widget showing item i is named by that item's name, or by i when it
/// has none, and its labels take the item's texts. Set the delegates before Init: the first runs
/// once for each widget at the first Init, the second each time a widget is given an item to show.
/// </summary>
public class UIGridLoop : MonoBehaviour
{
    class ItemData
    {
        public string name;
        public string[] texts;
    }

    public UIScrollView m_scrollView;
    public int m_columnLimit = 1;
    public Vector3 m_lerpPosX = new Vector3(100f, 0f, 0f);
    public Vector3 m_lerpPosY = new Vector3(0f, -100f, 0f);

    readonly Dictionary<int, ItemData> m_data = new Dictionary<int, ItemData>();
    List<UIWidget> m_items;
    List<string[]> m_labelTexts;
    int[] m_shown;
    Vector3 m_startPosition;
    bool m_horizontal;
    int m_maxCount;
    UIEventListener.VoidDelegate m_onInitItem;
    UIEventListener.VoidDelegate m_onUpdateItem;

    public void SetDelegate(UIEventListener.VoidDelegate onInitItem, UIEventListener.VoidDelegate onUpdateItem)
    {
        m_onInitItem = onInitItem;
        m_onUpdateItem = onUpdateItem;
    }

    /// <summary>
    /// A vertical list of one item for each name.
    /// </summary>
    public void Init(string[] names)
    {
        Setup(false, names, names.Length);
    }

    /// <summary>
    /// Gives item index a name (null keeps the index as its name) and the texts for its labels (in
    /// the order GetComponentsInChildren finds them; null shows the label's text as it was at the
    /// first Init). A widget showing the item takes them at once.
    /// </summary>
    public void CreateItemData(string name, int index, string text1, string text2, string text3, string text4)
    {
        ItemData data = new ItemData();
        data.name = name;
        data.texts = new string[] { text1, text2, text3, text4 };
        m_data[index] = data;
        int slot = SlotOf(index);
        if (slot >= 0)
        {
            Apply(slot);
        }
    }

    /// <summary>
    /// Shows item index again in its widget, calling the update delegate, when it is on show.
    /// </summary>
    public void UpdateListItem(int index)
    {
        int slot = SlotOf(index);
        if (slot >= 0)
        {
            Show(slot);
        }
    }

    public void UpdateMaxCount(int count)
    {
        m_maxCount = count;
        if (m_shown != null)
        {
            Refresh();
        }
    }

    public List<UIWidget> GetItemList()
    {
        if (m_items == null)
        {
            m_items = new List<UIWidget>();
            foreach (Transform child in transform)
            {
                UIWidget item = child.GetComponent<UIWidget>();
                if (item != null)
                {
                    m_items.Add(item);
                }
            }
            if (m_scrollView != null)
            {
                m_startPosition = m_scrollView.transform.localPosition;
            }
            if (m_onInitItem != null)
            {
                foreach (UIWidget item in m_items)
                {
                    m_onInitItem(item.gameObject);
                }
            }
            m_labelTexts = m_items.ConvertAll(item => System.Array.ConvertAll(item.GetComponentsInChildren<UILabel>(true), label => label.text));
        }
        return m_items;
    }

    /// <summary>
    /// Starts a new list of maxCount items; names (may be null) name the first ones.
    /// </summary>
    protected void Setup(bool horizontal, string[] names, int maxCount)
    {
        m_horizontal = horizontal;
        m_maxCount = maxCount;
        m_data.Clear();
        if (names != null)
        {
            for (int i = 0; i < names.Length; i++)
            {
                ItemData data = new ItemData();
                data.name = names[i];
                m_data[i] = data;
            }
        }
        m_shown = new int[GetItemList().Count];
        for (int i = 0; i < m_shown.Length; i++)
        {
            m_shown[i] = -1;
        }
        Refresh();
    }

    void LateUpdate()
    {
        if (m_shown != null)
        {
            Refresh();
        }
    }

    /// <summary>
    /// Places the widgets on the items from the first line in view, or on the last items when the
    /// view is past them; widgets without an item are hidden.
    /// </summary>
    void Refresh()
    {
        int count = m_items.Count;
        int columns = Mathf.Max(1, m_columnLimit);
        int lastLine = Mathf.Max(0, Mathf.CeilToInt((float)(m_maxCount - count) / columns));
        int start = Mathf.Clamp(FirstLineInView(), 0, lastLine) * columns;
        for (int index = start; index < start + count; index++)
        {
            int slot = index % count;
            GameObject item = m_items[slot].gameObject;
            if (index < m_maxCount)
            {
                Vector3 column = (index % columns) * (m_horizontal ? m_lerpPosY : m_lerpPosX);
                Vector3 line = (index / columns) * (m_horizontal ? m_lerpPosX : m_lerpPosY);
                item.transform.localPosition = column + line;
                item.SetActive(true);
                if (m_shown[slot] != index)
                {
                    m_shown[slot] = index;
                    Show(slot);
                }
            }
            else
            {
                m_shown[slot] = -1;
                item.SetActive(false);
            }
        }
    }

    int FirstLineInView()
    {
        Vector3 lineStep = m_horizontal ? m_lerpPosX : m_lerpPosY;
        if (m_scrollView == null || lineStep.sqrMagnitude == 0f)
        {
            return 0;
        }
        Vector3 scrolled = m_startPosition - m_scrollView.transform.localPosition;
        return Mathf.FloorToInt(Vector3.Dot(scrolled, lineStep) / lineStep.sqrMagnitude);
    }

    int SlotOf(int index)
    {
        return m_shown == null ? -1 : System.Array.IndexOf(m_shown, index);
    }

    void Show(int slot)
    {
        Apply(slot);
        if (m_onUpdateItem != null)
        {
            m_onUpdateItem(m_items[slot].gameObject);
        }
    }

    void Apply(int slot)
    {
        int index = m_shown[slot];
        UIWidget item = m_items[slot];
        ItemData data;
        m_data.TryGetValue(index, out data);
        item.name = data != null && data.name != null ? data.name : index.ToString();
        UILabel[] labels = item.GetComponentsInChildren<UILabel>(true);
        string[] texts = m_labelTexts[slot];
        for (int i = 0; i < labels.Length && i < texts.Length; i++)
        {
            string text = data != null && data.texts != null && i < data.texts.Length ? data.texts[i] : null;
            labels[i].text = text != null ? text : texts[i];
        }
    }
}
