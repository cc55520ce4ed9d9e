/*
 * Builds the stage select grid with one button per stage, grouped into tables of x*y buttons. Each
 * table is laid out by its own GridDeployer, and this object's GridDeployer lays out the tables
 * themselves. Start picks the table that holds the cached stage, moves the menu there, hooks the
 * back and next buttons, then rebuilds. Each table step shifts local x by the root deployer's
 * Space.x.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// ステージ選択メニュー
/// </summary>
[RequireComponent(typeof(GridDeployer))]
public class LevelSelectMenu : MonoBehaviour 
{
	
	int _currentTableNo;
	[SerializeField]ButtonAssistant _backTableButton;
	[SerializeField]ButtonAssistant _nextTableButton;

	[SerializeField]Vector2 _buttonNumInTable = Vector2.zero;
	[SerializeField]Vector2 _space = Vector2.zero;
	List<GameObject> _tableList = new List<GameObject>();

	void Awake ()
	{
		_tableList = gameObject.GetChildren();
	}
	
	void Start ()
	{
		int stageNo = CacheData.Entity.StageNo;
		// With a 3x4 table, stage 13 gives (13-1)/12 = table 1, while stage 12 gives table 0.
		_currentTableNo = (stageNo - 1) / (int)(_buttonNumInTable.x * _buttonNumInTable.y);
		transform.localPosition = GetMovePostion();
		
		_backTableButton.onClick += () => {
			MoveTable(false);
		};
		_nextTableButton.onClick += () => {
			MoveTable(true);
		};

		Recreate ();
		UpdateMoveTableButton ();
	}

	[ContextMenu("Recreate")]
	private void Recreate ()
	{
		foreach (var child in gameObject.GetChildren()) {
			// Immediate destruction removes the old children before the root deployer runs; a
			// deferred Destroy would leave them there until the end of the frame.
			DestroyImmediate(child);
		}
		_tableList = new List<GameObject>();

		var table = CreateTable ();

		for (int i = 0; i < UnityProjectSetting.Entity.StageNum; i++) {

			// The first table already exists, so with 12 per table only i = 12 and i = 24 start
			// the second and third tables.
			if (i == _buttonNumInTable.x * _buttonNumInTable.y * _tableList.Count) {
				table = CreateTable();
			}

			var obj = Instantiate(Resources.Load<GameObject>("Prefab/UI/LevelSelectButton"));
			obj.SetActive(true);
			obj.transform.SetParent(table.transform);
			obj.transform.localScale = Vector3.one;
			obj.GetComponent<LevelSelectButtonAssistant>().SetStageNo(i + 1);
		}
		foreach (var table2 in _tableList) {
			var deployer = table2.GetComponent<GridDeployer>();
			deployer.NextPivot = GridDeployer.PivotType.First;
			deployer.Space = _space;
			deployer.Limit = (int)_buttonNumInTable.x;
			deployer.Deploy();
		}
		GetComponent<GridDeployer>().Deploy();
	}

	private GameObject CreateTable ()
	{
		var obj = new GameObject("Table");
		obj.transform.SetParent(transform);
		obj.transform.position = Vector3.zero;
		obj.transform.localScale = Vector3.one;
		obj.AddComponent<GridDeployer>();
		_tableList.Add(obj);
		return obj;
	}

	/// <summary>
	/// テーブルを移動させる
	/// </summary>
	/// <param name="isRight">右側に移動するかどうか</param>
	private void MoveTable (bool isRight)
	{
		_currentTableNo += isRight ? 1 : -1;
		// The clamp keeps the index between the first and last table.
		_currentTableNo = Mathf.Clamp(_currentTableNo, 0, _tableList.Count - 1);
		var move = TweenPosition.Begin(gameObject, .3f, GetMovePostion());
		move.animationCurve = AnimationCurve.EaseInOut(0, 0, 1, 1);

		// ボタンの有無
		UpdateMoveTableButton();
	}
	
	private Vector3 GetMovePostion ()
	{
		var newPositon = transform.localPosition;
		newPositon.x = -_currentTableNo * GetComponent<GridDeployer>().Space.x;
		return newPositon;
	}
		
	/// <summary>
	/// 配列移動ボタンの表示状態を更新する
	/// </summary>
	private void UpdateMoveTableButton ()
	{
		_backTableButton.gameObject.SetActive(_currentTableNo > 0);
		_nextTableButton.gameObject.SetActive(_currentTableNo < _tableList.Count-1);
	}
}
