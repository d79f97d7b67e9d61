/*
 * Highlights one menu button, moved with Q and E; the selected button is tinted with
 * _selectedColor and the others are set to white.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameMenuCursor : MonoBehaviour {
    public Image[] _buttonSprites;
    private RectTransform _cursorTransform;
    public Color _selectedColor;
    private int _selectNum;

    // Use this for initialization
    void Start () {
        _cursorTransform = GetComponent<RectTransform>();
        _selectNum = 0;
    }

    // Update is called once per frame
    void Update () {
        if (Input.GetKeyDown(KeyCode.Q)) {
            _selectNum -= 1;
        } else if (Input.GetKeyDown(KeyCode.E)) {
            _selectNum += 1;
        }

        // Selection wraps over six slots, 0 to 5, whatever the array length: Q at 0 gives 5, and E
        // at 5 gives 0.
        if (_selectNum < 0) {
            _selectNum = 5;
        }
        else if(5<_selectNum) {
            _selectNum = 0;
        }

        for (int i = 0; i < _buttonSprites.Length; i++) {
            if (_selectNum == i) {
                _buttonSprites[i].color = _selectedColor;
            }
            else {
                _buttonSprites[i].color = Color.white;
            }
        }
    }
}
