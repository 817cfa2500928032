/*
 * Builds a paged menu of stage buttons. Recreate splits the stages into "Table" children of x*y
 * buttons each, lays out each table in rows of x, then lays out the tables with this object's
 * GridDeployer. Start opens the page that holds the cached stage. MoveTable steps the page index
 * within range and slides the menu so that page is in view. It also shows the back and next
 * buttons only where another page exists.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(GridDeployer))]
public class LevelSelectMenu : MonoBehaviour
{
    int _currentTableNo;

    //---------------------------------------------

    [SerializeField]
    private ButtonAssistant _backTableButton;
    [SerializeField]
    private ButtonAssistant _nextTableButton;

    [SerializeField]
    private Vector2 _buttonNumInTable = Vector2.zero;
    [SerializeField]
    private Vector2 _space = Vector2.zero;

    List<GameObject> _tableList = new List<GameObject>();

    //---------------------------------------------

    void Awake()
    {
        _tableList = this.gameObject.GetChildren();
    }

    // Use this for initialization
    void Start()
    {
        int currentStageNo = CacheData.Entity.StageNo;
        // Pages hold x*y buttons: with 4×3 there are 12 per page, so stage 12 is on page 0 and
        // stage 13 on page 1. _buttonNumInTable must be set to nonzero values, or this divides by
        // zero.
        _currentTableNo = (currentStageNo - 1) / (int)(_buttonNumInTable.x * _buttonNumInTable.y);
        // The first position is set directly, with no tween.
        this.transform.localPosition = GetMovePostion();
        Recreate();
        UpdateMoveTableButton();
    }

    //---------------------------------------------

    /// <summary>
    /// メニューを再生成する
    /// </summary>
    [ContextMenu("Recreate")]
    void Recreate()
    {
        // Delete already created buttons
        foreach (var stageButtonTable in this.gameObject.GetChildren())
        {
            // DestroyImmediate also works when Recreate runs from the context menu in the editor,
            // and it removes the old tables before new ones are added.
            DestroyImmediate(stageButtonTable);
        }

        _tableList = new List<GameObject>();
        var stageButtonTableParent = CreateTable();

        // The first table is made before the loop, so with 12 per page a new table starts at i =
        // 12, 24, and so on. With zero stages, one empty table is left.
        for (int i = 0; i < UnityProjectSetting.Entity.StageNum; i++)
        {
            if (i == _buttonNumInTable.x * _buttonNumInTable.y * _tableList.Count)
            {
                stageButtonTableParent = CreateTable();
            }

            var stageButton = Instantiate(Resources.Load<GameObject>("Prefab/UI/LevelSelectButton"));
            stageButton.SetActive(true);
            stageButton.transform.SetParent(stageButtonTableParent.transform);
            // Scale is reset after parenting so each button keeps its prefab size inside the
            // table.
            stageButton.transform.localScale = Vector3.one;

            // Stage numbers start at 1, while the loop index starts at 0.
            stageButton.GetComponent<LevelSelectButtonAssistant>().SetStageNo(i + 1);
        }

        foreach (var stageButtonTable in _tableList)
        {
            GridDeployer grid = stageButtonTable.GetComponent<GridDeployer>();
            grid.NextPivot = GridDeployer.PivotType.First;
            grid.Space = _space;
            grid.Limit = (int)_buttonNumInTable.x;
            grid.Deploy();
        }

        // The root grid places the tables side by side; its Space.x is also used as the page width
        // when scrolling.
        GetComponent<GridDeployer>().Deploy();
    }

    /// <summary>
    /// ステージボタンテーブルを作成する
    /// </summary>
    private GameObject CreateTable()
    {
        var table = new GameObject("Table");
        table.transform.SetParent(this.transform);

        table.transform.position = Vector3.zero;
        table.transform.localScale = Vector3.one;

        table.AddComponent<GridDeployer>();

        _tableList.Add(table);

        return table;
    }

    /// <summary>
    /// テーブルを移動させる
    /// </summary>
    private void MoveTable(bool isRight)
    {
        _currentTableNo += isRight ? 1 : -1;
        // The clamp keeps the index between the first and last table, so stepping past either end
        // stays on the end page.
        _currentTableNo = Mathf.Clamp(_currentTableNo, 0, _tableList.Count - 1);

        // Slides to the new page over 0.3 s with an ease-in-out curve.
        TweenPosition tween = TweenPosition.Begin(this.gameObject, 0.3f, GetMovePostion());
        tween.animationCurve = AnimationCurve.EaseInOut(0.0f, 0.0f, 1f, 1f);
        UpdateMoveTableButton();
    }

    /// <summary>
    /// テーブル移動後のメニューのロール位置を取得する
    /// </summary>
    private Vector3 GetMovePostion()
    {
        Vector3 position = this.transform.localPosition;
        // For page 2 with Space.x of 640, x becomes -1280.
        position.x = -_currentTableNo * this.GetComponent<GridDeployer>().Space.x;

        return position;
    }

    private void UpdateMoveTableButton() {
        _backTableButton.gameObject.SetActive(_currentTableNo > 0);
        _nextTableButton.gameObject.SetActive(_currentTableNo < _tableList.Count - 1);
    }
}
