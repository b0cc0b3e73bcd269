/// <summary>
/// One state of a BaseFSMCom.
/// </summary>
public class BaseState {
    public virtual void Enter() {
    }

    public virtual void Execute() {
    }

    public virtual void Exit() {
    }
}
