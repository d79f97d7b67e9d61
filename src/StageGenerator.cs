/*
 * Builds the stage from a text file and can frame it with the camera. ReadStage turns each
 * comma-separated line into a row of prefab instances. The counts it leaves in _rowNumber and
 * _columnNumber then size the camera view and the outer walls, which are set up only when
 * _adjustCameraPosition is on and a camera is found.
 */
using System.IO;
using UnityEngine;

public class StageGenerator : MonoBehaviour {

    [SerializeField]
    private int _stageNumber;

    [SerializeField]
    [Tooltip("タイルを子オブジェクトとして統合するオブジェクト")]
    private Transform _tilesHolder;

    [SerializeField]
    private bool _adjustCameraPosition;

    [SerializeField]
    private Camera _mainCamera;

    [Tooltip("マップエディタの数値に対応する各GameObjectのPrefab")]
    [SerializeField]
    private GameObject[] _prefabs;

    [SerializeField]
    [Tooltip("XZ平面上での1チップの大きさ")]
    private int _tileSize = 5;

    [SerializeField]
    [Tooltip("カメラをどれくらいマップから離すかの倍率")]
    private float _distanceRatio = 1.0f;

    [SerializeField]
    [Tooltip("外壁に設定するPrefab")]
    private GameObject _outerWallPrefab;

    /// <summary>
    /// _rowNumber counts the entries within a line (x) and _columnNumber counts the lines (z);
    /// after loading, they hold the last line's length and the number of lines.
    /// </summary>
    private int _rowNumber;
    private int _columnNumber;
    private GameObject _upperLeft;

    public int RowNumber {
        get { return _rowNumber; }
    }

    public int ColumnNumber {
        get { return _columnNumber; }
    }

    public int TileSize {
        get { return _tileSize; }
    }

    public Vector3 GetUpperLeft() {
        // Corner of the first tile's bounds, found as its position minus half its scale; this
        // needs ReadStage to have placed at least one tile.
        return _upperLeft.transform.position - (_upperLeft.transform.localScale/2);
    }

    void Start () {
        _stageNumber = BaseScripts.getInstance().generateStageNumber;
        ReadStage();

        if (!_adjustCameraPosition) {
            return;
        }

        if (_mainCamera == null) {
            _mainCamera = GetComponent<Camera>();
        }

        if (_mainCamera == null) {
            Debug.LogWarning("位置を調整する対象となるカメラが設定されていません");
            return;
        }

        AdjustCameraPosition();
        CreateOuterWall();
    }

    private void Update() {
        if(_mainCamera!=null && _adjustCameraPosition) {
            AdjustCameraPosition();
        }
    }

    /// <summary>
    /// Reads Application.dataPath/StageData/Stage{n}.txt; if the file is missing, the StreamReader
    /// constructor throws.
    /// </summary>
    private void ReadStage() {
        using StreamReader sr = new StreamReader(Application.dataPath + "/StageData/" + "Stage" + _stageNumber.ToString()+ ".txt");

        /*
         * メモ：stageの横一列を_currentRowで読み取り、それぞれの要素を_currentElementへ格納
         * 設置位置はそれをベースに決める
         */
        while(sr.EndOfStream == false) {
            _rowNumber = 0;
            string _currentRow = sr.ReadLine();
            string[] _currentElements = _currentRow.Split(','); // CSVの中身が半角カンマ(,)区切りで入っていることを前提に処理を行う

            foreach (var element in _currentElements) {
                GeneratePrefab(element, _rowNumber, _columnNumber);
                _rowNumber++;
            }
            _columnNumber++;
        }
	}

    private void GeneratePrefab(string element, int rowNumber, int columnNumber) {
        GameObject generatedObject = Instantiate(ConvertCSVToPrefab(element));
        // The entry index times _tileSize gives x, and the line index gives negative z: with size
        // 5, the third entry of the second line lands at (10, 0, -5).
        generatedObject.transform.position = new Vector3(rowNumber*_tileSize, 0, (-columnNumber*_tileSize));

        if (_tilesHolder != null) {
            generatedObject.transform.parent = _tilesHolder.transform;
        }

        // Only the first entry of the first line becomes the corner tile.
        if (rowNumber == 0 && _columnNumber == 0) {
            _upperLeft = generatedObject;
        }
    }

    private GameObject ConvertCSVToPrefab(string element) {
        // int.Parse throws on blank or non-numeric entries; numbers outside the prefab array fall
        // back to _prefabs[0].
        int returnIndex = int.Parse(element);

        if (returnIndex < 0 || _prefabs.Length <= returnIndex) {
            return _prefabs[0];
        }

        return _prefabs[returnIndex];
    }

    private void AdjustCameraPosition() {
        AdjustCameraOnOrthoGraphic();
    }

    private void AdjustCameraOnOrthoGraphic() {
        // m is the stage's longer side in world units: 4 entries by 3 lines at size 5 gives m =
        // 20, an orthographic size of 8 + 1 = 9, and a position of (16, 10 + 3.33, -22).
        float m = _tileSize * Mathf.Max(_columnNumber, _rowNumber);
        _mainCamera.orthographicSize = (m * 0.4f);
        _mainCamera.transform.position = new Vector3(0.8f, 0.5f, -1.10f) * m; 
        _mainCamera.orthographicSize = _mainCamera.orthographicSize + (m*0.05f);
        _mainCamera.transform.position += new Vector3(0f, 1.0f / 6.0f, 0f) * m;
    }

    private void CreateOuterWall() {
        if (_outerWallPrefab == null) {
            Debug.LogWarning("OuterWall Is not setting");
            return;
        }

        // Scaling the prefab before cloning gives all four copies the same size, 20 times the
        // longer count along local z.
        _outerWallPrefab.transform.localScale = new Vector3(1, 5, 20 * Mathf.Max(_columnNumber, _rowNumber));
        GameObject W1 = Instantiate(_outerWallPrefab);
        W1.transform.position = new Vector3(0f, 0f, 1f);

        GameObject W2 = Instantiate(_outerWallPrefab);
        W2.transform.position = new Vector3(0f, 0f, -_rowNumber);

        GameObject W3 = Instantiate(_outerWallPrefab);
        W3.transform.position = new Vector3(_columnNumber, 0f, 0f);
        // W3 and W4 are turned 90° about y, so their long axis lies along x instead of z.
        W3.transform.Rotate(Vector3.up, 90);

        GameObject W4 = Instantiate(_outerWallPrefab);
        W4.transform.position = new Vector3(-1f, 0f, 0f);
        W4.transform.Rotate(Vector3.up, 90);
    }
}
