using UnityEngine;

/// <summary>
/// Base state: Initialize on entry, Update every frame, MyFinalize when replaced. ai is set before
/// Initialize.
/// </summary>
public class StateBase {
    /*
        開始　->　Initialize　->　Update　->　(繰り返し)

        終了　 <-　MyFinalize　　 
    */

    public BaseCharacter ai;
    public StateBase() {
    }

    public virtual void Initialize() { }
    public virtual void Update() { }
    public virtual void MyFinalize() { }
}
