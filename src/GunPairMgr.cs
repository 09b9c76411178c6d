using UnityEngine;

/// <summary>
/// One gun of the pair in play in levels 4 and 15. The white gun moves up and down on its own
/// (isMoveSelf) until a tap; then both slide across (isMove) to the other side. When both are
/// there, the figures on them fight if the guns are within a gun's height of each other, and the
/// round is lost if not. After the fight both fall (isMoveDown) until they land on the stack.
/// GunState is 0 while in play and 1 once on the stack.
/// </summary>
public abstract class GunPairMgr : MonoBehaviour
{
    public int GunState;
    public bool isMove;
    public bool isMoveSelf;
    public bool isMoveDown;
    public PostionType GunPostionType;

    // Units a second of the slide and of the fall
    public float SlideSpeed = 20f;
    public float FallSpeed = 10f;

    private float m_direction = 1f;
    private float m_targetX;

    protected abstract FightBase Fight { get; }
    protected abstract GunPairMgr Other { get; }
    protected abstract bool IsWhite { get; }
    protected abstract float GunH { get; }
    protected abstract float UpDownSpeed { get; }
    protected abstract float ToGunX(PostionType from);
    protected abstract void PlayAnimation();

    public void Move(int type)
    {
        isMoveSelf = false;
        m_targetX = ToGunX(GunPostionType);
        isMove = true;
    }

    public void DownGun()
    {
        isMoveDown = true;
    }

    protected virtual void Update()
    {
        if (Fight == null || Fight.isOver || FightBase.GetGameState != FightBase.GameState.Fight)
        {
            return;
        }
        Vector3 p = transform.localPosition;
        if (isMoveSelf)
        {
            p.y += m_direction * UpDownSpeed * Time.deltaTime;
            if (p.y >= SingleClass<GameInit>.Instance.GKfourWhiteGunHmax) m_direction = -1f;
            if (p.y <= SingleClass<GameInit>.Instance.GKfourWhiteGunHmin) m_direction = 1f;
        }
        if (isMove)
        {
            p = Vector3.MoveTowards(p, new Vector3(m_targetX, p.y, p.z), SlideSpeed * Time.deltaTime);
            transform.localPosition = p;
            if (p.x == m_targetX)
            {
                isMove = false;
                if (IsWhite && !Other.isMove) Meet();
                else if (!IsWhite && !Other.isMove) Other.Meet();
            }
            return;
        }
        if (isMoveDown)
        {
            p.y -= FallSpeed * Time.deltaTime;
        }
        transform.localPosition = p;
    }

    /// <summary>
    /// A falling gun that meets a gun of the stack lands there: it stops, loses its body and joins
    /// the stack under ParentTransform; a Body child is met as the gun that holds it, as
    /// GKtenfiveWhiteGunBody reads it. Tells whether it landed.
    /// </summary>
    protected bool Land(Collision2D collision)
    {
        Transform met = collision.gameObject.transform;
        GunPairMgr landed = (met.name == "Body" ? met.parent : met).GetComponent<GunPairMgr>();
        if (!isMoveDown || GunState != 0 || landed == null || landed.GunState != 1)
        {
            return false;
        }
        Destroy(GetComponent<Rigidbody2D>());
        GunState = 1;
        isMoveDown = false;
        transform.parent = Fight.ParentTransform;
        return true;
    }

    private void Meet()
    {
        if (Mathf.Abs(transform.position.y - Other.transform.position.y) <= GunH)
        {
            PlayAnimation();
        }
        else
        {
            Fight.Over();
        }
    }
}
