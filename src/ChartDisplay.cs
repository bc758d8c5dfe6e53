/*
 * Highlights called numbers on a 75-cell bingo chart by cloning a cell prefab over the matching
 * chart cell and fading the clone in with its TweenAlpha. ResetChart must run first to load the
 * prefab and sorted cells and to destroy earlier clones. SetChartNumber then records a number and
 * starts PlayTween, while TweenAlphaOnCell replays the current number.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;


public class ChartDisplay : MonoBehaviour {
    
    public int _num = 0;
    public GameObject[] chartCells;
    public GameObject cell;
    private string _cellName;
    public bool _showSprite = false;
    public Color _BColor;
    public Color _IColor;
    public Color _NColor;
    public Color _GColor;
    public Color _OColor;
    private Color _color;
    private bool _isTablet = false;
    private GameObject temp;
    private GameObject tempCell;
    private UILabel[] labels;
   
    public float _smooth = 0.05f;

    public static ChartDisplay instance;

    void Awake() {
        instance = this;
    }

    #region UserDefined Methods

    public int Number {
        get {
            return _num;
        }
        set {            
            _num = value;
        }
    }

    public List<GameObject> tempCellsList = new List<GameObject>();
    public List<int> _numbers = new List<int>();

    public void ResetChart() {
        cell = ScreenHandler.instance.GetChartCellPrefab();
        _cellName = cell.transform.name;        
        _numbers = new List<int>();
        chartCells = ScreenHandler.instance.GetChartCells();
        // Sorted by name so that index num minus one finds the number's cell; this holds only if
        // the names sort in number order.
        chartCells = chartCells.OrderBy(go => go.transform.name).ToArray();
        _isTablet = LayoutManager.instance.IsTablet();
        foreach (GameObject TempCell in tempCellsList) {
            Destroy(TempCell.gameObject);
        }	       
    }

    public void TweenAlphaOnCell() {		
        if ((this._num > 0) && (ScreenHandler.instance._isGameScreenOn == true)) {
            StartCoroutine("PlayTween");
            if (!_numbers.Contains(_num)) {
                _numbers.Add(_num);
            }
        }        
    }  

    public void DisableCoroutine() {
        StopCoroutine("PlayTween");
    }

    public void SetChartNumber(int num) {        
        // A duplicate number is not recorded or counted again, but it is still highlighted.
        if (!NumberDisplay.instance._generatedList.Contains(num)) {            
            NumberDisplay.instance._generatedList.Add(num);
            _numbers.Add(num);
            NumberDisplay.instance.CellCount++;
        }
        _num = num;
        StartCoroutine("PlayTween");
    }


    IEnumerator PlayTween() {
        TweenAlpha alpha = null;
        int index = this._num - 1;
        try {
            temp = chartCells[index];
            // The clone sits under the chart cell's parent at the same position, so it overlays
            // the original.
            tempCell = Instantiate(this.cell, Vector3.zero, Quaternion.identity) as GameObject;
            tempCellsList.Add(tempCell);
            tempCell.transform.parent = temp.transform.parent;
            tempCell.transform.position = temp.transform.position;
            tempCell.transform.localScale = Vector3.one;
            if (_showSprite) {
                if (index < 15) {
                    _color = _BColor;
                } else if (index < 30) {
                    _color = _IColor;
                } else if (index < 45) {
                    _color = _NColor;
                } else if (index < 60) {
                    _color = _GColor;
                } else if (index < 75) {
                    _color = _OColor;
                }
                tempCell.GetComponent<UISprite>().color = _color;
            }                      
            labels = tempCell.GetComponentsInChildren<UILabel>(true);
            if (labels.Length > 0) {
                if (_isTablet) {
                    labels[0].fontSize = 24;
                }
                labels[0].text = (index + 1) + string.Empty;
            } 
            alpha = tempCell.GetComponent<TweenAlpha>();
            if (alpha != null) {
                alpha.enabled = true;
            }
        } catch (UnityException e) {
            Debug.Log(e.Message);
        }
        // Lengthens the fade by _smooth every _smooth seconds until it reaches 0.5, so starting
        // from 0 with 0.05 takes about ten steps; leaving the game screen stops early.
        while (alpha != null && alpha.duration < 0.5f && ScreenHandler.instance._isGameScreenOn == true) {
            yield return new WaitForSeconds(_smooth);
            if (alpha != null) {
                alpha.duration += _smooth;
            }
        }
        if (ScreenHandler.instance._isGameScreenOn == true && alpha != null) {
            if (tempCell.activeInHierarchy) {
                // Returns the tween to its start with zero duration before disabling it, but only
                // while the clone is active.
                alpha.ResetToBeginning();
                alpha.duration = 0.0f;
            }
            alpha.enabled = false;
        }
    }
    #endregion
}
