/*
 * Keeps one BaseScripts component reachable from any scene; StageSelect stores the chosen stage in
 * generateStageNumber, and StageGenerator reads it back.
 */
using UnityEngine;

public class BaseScripts : MonoBehaviour {
    public int generateStageNumber;
    private static BaseScripts instance;	//シングルトン化するために作成する

    //ここから下はシングルトンにするために必要なスクリプト
    public static BaseScripts getInstance() {
        if (!instance) {
            // Loaded once from Resources; later calls return the cached component.
            var prefab = (GameObject)Resources.Load("BaseScript");
            DontDestroyOnLoad(prefab);
            instance = prefab.GetComponent<BaseScripts>();
        }
        return instance;
    }

    void Awake()
    {
    }

    void Update()
    {
    }
    public void destroy(string name)                         //破壊禁止じゃないオブジェクトを指定して破壊する処理
    {
        Object.Destroy(GameObject.Find(name));
    }
}
