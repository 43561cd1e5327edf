/*
 * Shows a list of strings as a paged grid of toggle prefabs under holder and remembers which ones
 * are checked. LoadItems stores the items, a localization key for each and a false state for each,
 * then draws page 0. LoadNextPage and LoadPreviousPage move currentPage and redraw through
 * GetPageItems and LoadPage. Each spawned toggle writes its changes back into _itemStates, so
 * checks survive page changes, and GetNumberOfCheckedItems and GetAllCheckedItems read them across
 * all pages. Items are keyed by their text, so duplicate strings share one state and one key.
 */
using System;
using System.Collections.Generic;
using NaughtyAttributes;
using TranslationSupport;
using UnityEngine;
using UnityEngine.UI;

public class QuizItemsDrawer : MonoBehaviour
{
    [Header("References")]
    [SerializeField]
    private RectTransform holder;
    [SerializeField]
    private GameObject itemPrefab;
    [SerializeField] private GameObject _previousPageButton;
    [SerializeField] private GameObject _nextPageButton;

    [Header("Settings")]
    [SerializeField]
    private float rowSpacing = 50;
    [SerializeField]
    private int columnCount = 3;
    [SerializeField]
    private int rowCount = 10;
    [SerializeField]
    private float horizontalOffset = -100;

    [SerializeField, ReadOnly]
    private int currentPage;

    private int ItemsPerPage => columnCount * rowCount;

    /// <summary>
    /// Rounds up and never goes below 1, so an empty list still has one page: 29 items at 30 per
    /// page give 1 page, and 31 give 2.
    /// </summary>
    private int MaxNumberOfPages => Mathf.Max(1, Mathf.CeilToInt((float)_items.Count / ItemsPerPage));

    private float Width => holder.rect.width;
    private float Height => holder.rect.height;

    /// <summary>
    /// Splits the width into columnCount + 1 gaps, so columns sit one spacing, two spacings and so
    /// on in from the left edge.
    /// </summary>
    private float ColumnSpacing => Width / (columnCount + 1);

    private List<string> _items = new List<string>();
    private Dictionary<string, string> _itemKeys = new Dictionary<string, string>();
    private Dictionary<string, bool> _itemStates = new Dictionary<string, bool>();

    private void Update()
    {
        // Runs every frame, so the page buttons follow currentPage however it was changed.
        _previousPageButton?.SetActive(currentPage > 0);
        _nextPageButton?.SetActive(currentPage < MaxNumberOfPages - 1);
    }

    public void LoadItems(List<string> items, List<string> localizationKeys = null)
    {
        // Copies the list, so later changes to the caller's list don't alter the pages; null
        // becomes an empty list.
        _items = items == null ? new List<string>() : new List<string>(items);
        _itemStates = new Dictionary<string, bool>();
        _itemKeys = new Dictionary<string, string>();
        for (int i = 0; i < _items.Count; i++)
        {
            _itemStates[_items[i]] = false;
            // Keys are matched by index, and a missing or shorter key list leaves an empty key; a
            // repeated item keeps the key of its last occurrence.
            _itemKeys[_items[i]] = localizationKeys != null && i < localizationKeys.Count ? localizationKeys[i] : string.Empty;
        }

        currentPage = 0;
        LoadPage(currentPage, GetPageItems(currentPage));
    }

    [Button]
    public void LoadNextPage()
    {
        currentPage = Mathf.Min(currentPage + 1, MaxNumberOfPages - 1);
        LoadPage(currentPage, GetPageItems(currentPage));
    }

    [Button]
    public void LoadPreviousPage()
    {
        currentPage = Mathf.Max(currentPage - 1, 0);
        LoadPage(currentPage, GetPageItems(currentPage));
    }

    private List<string> GetPageItems(int pageIndex)
    {
        var pageItems = new List<string>();
        var startIndex = pageIndex * ItemsPerPage;
        // The end is clamped to the list size, so the last page may be partial; with 29 items and
        // 30 per page, page 0 spans indices 0 to 28.
        var endIndex = Mathf.Min((pageIndex + 1) * ItemsPerPage, _items.Count);

        for (int i = startIndex; i < endIndex; i++)
        {
            pageItems.Add(_items[i]);
        }

        return pageItems;
    }

    public void LoadPage(int pageIndex, List<string> pageItems)
    {
        ClearItems();

        // The index restarts at 0 on every page, so positions are relative to the page and not to
        // the whole list.
        for (int i = 0; i < pageItems.Count; i++)
        {
            SpawnItem(pageItems[i], i);
        }
    }

    private void ClearItems()
    {
        holder.Clear();
    }

    private void SpawnItem(string item, int index)
    {
        var itemObject = Instantiate(itemPrefab, holder);

        itemObject.GetComponent<RectTransform>().anchoredPosition = GetItemPosition(index);
        itemObject.GetComponentInChildren<TMPro.TextMeshProUGUI>().SetLocalized(_itemKeys[item]);

        var isOn = _itemStates[item];

        var toggle = itemObject.GetComponent<Toggle>();

        // The stored state is applied before the listener is added, so this assignment isn't
        // written back; after that, every click updates _itemStates for this item.
        toggle.isOn = isOn;
        toggle.onValueChanged.AddListener(isOn => { _itemStates[item] = isOn; });
    }

    public void ToggleItem(string item, bool value)
    {
        // Changes only the stored state and adds an entry for an unknown item; a toggle already on
        // screen keeps its look until its page is drawn again.
        _itemStates[item] = value;
    }

    public int GetNumberOfCheckedItems()
    {
        var numberOfCheckedItems = 0;

        foreach (var itemState in _itemStates)
        {
            if (itemState.Value)
            {
                numberOfCheckedItems++;
            }
        }

        return numberOfCheckedItems;
    }

    public string GetAllCheckedItems()
    {
        string output = "";

        foreach (var itemState in _itemStates)
        {
            if (itemState.Value)
            {
                // Checked items A and B give "A ; B ; ", and the last three characters are then
                // cut to leave "A ; B"; with nothing checked the result is an empty string.
                output += itemState.Key + " ; ";
            }
        }

        if (output.Length > 3)
        {
            return output.Substring(0, output.Length - 3);
        }

        return output;
    }

    private Vector2 GetItemPosition(int itemIndex)
    {
        return new Vector2(GetColumnPosition(itemIndex), GetRowPosition(itemIndex));
    }

    private float GetColumnPosition(int index)
    {
        // Items fill each column from top to bottom, and index / rowCount picks the column; with
        // rowCount 10, columnCount 3 and a holder 600 wide, spacing is 150, so index 13 lands in
        // column 1 at 150×2 − 300 − 100 = −100.
        return (ColumnSpacing * (index / rowCount + 1)) - Width * 0.5f + horizontalOffset;
    }

    private float GetRowPosition(int index)
    {
        // index % rowCount picks the row, stepping down by rowSpacing from the top edge; index 13
        // sits 3 rows down, at Height/2 − 150.
        return -rowSpacing * (index % rowCount) + Height * 0.5f;
    }

    [Button]
    private void Test()
    {
        // Loads 29 sample items, which fit on a single page with the default 3 by 10 grid.
        _items = new List<string>();

        _items.Add("Item 1");
        _items.Add("Item 2");
        _items.Add("Item 3");
        _items.Add("Item 4");
        _items.Add("Item 5");
        _items.Add("Item 6");
        _items.Add("Item 7");
        _items.Add("Item 8");
        _items.Add("Item 9");
        _items.Add("Item 10");
        _items.Add("Item 11");
        _items.Add("Item 12");
        _items.Add("Item 13");
        _items.Add("Item 14");
        _items.Add("Item 15");
        _items.Add("Item 16");
        _items.Add("Item 17");
        _items.Add("Item 18");
        _items.Add("Item 19");
        _items.Add("Item 20");
        _items.Add("Item 21");
        _items.Add("Item 22");
        _items.Add("Item 23");
        _items.Add("Item 24");
        _items.Add("Item 25");
        _items.Add("Item 26");
        _items.Add("Item 27");
        _items.Add("Item 28");
        _items.Add("Item 29");

        LoadItems(_items);
    }
}
