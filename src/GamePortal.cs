/*
 * Moves a portal object back and forth along one axis after placing it vertically midway between
 * whatever surfaces on _raycastLayer lie above and below it. Init must be called first: it stores
 * the movement type, recenters the Y position with two 2D raycasts, then sets direction, speed and
 * the timer. Update then advances a timer each frame and flips direction whenever a leg's time
 * runs out, so the object oscillates around its starting point; STATIC objects are only recentered
 * and never move.
 */
using UnityEngine;

public class GamePortal : MonoBehaviour
{
    [SerializeField]
    LayerMask _raycastLayer;

    public enum EMoveType
    {
        /// <summary>
        /// 没有移动
        /// </summary>
        STATIC,
        /// <summary>
        /// 垂直移动
        /// </summary>
        MOVE_V,
        /// <summary>
        /// 水平移动
        /// </summary>
        MOVE_H,
    }
    EMoveType _moveType;

    bool _isPositive;
    float _continueTime;
    Vector3 _moveDir;
    float _moveSpeed;
    float _maxContinueTime;

    public void Init(EMoveType moveType)
    {
        _moveType = moveType;
        _InitPos();
        _InitData();
    }

    void _InitPos()
    {
        // Rays reach 1000 units and fall back to the object's own Y; with no hits the position
        // stays as it is, and with one hit the midpoint lies between that hit and the current Y.
        float canMoveMaxHeight = _GetRaycastHeight(Vector2.up);
        float canMoveMinHeight = _GetRaycastHeight(Vector2.down);
        Vector3 tmpPos = transform.position;
        tmpPos.y = (canMoveMaxHeight + canMoveMinHeight) / 2;
        transform.position = tmpPos;
    }

    void _InitData()
    {
        _isPositive = true;
        switch (_moveType)
        {
            case EMoveType.MOVE_H:
                // 水平左右移动
                _moveDir = Vector3.right;
                _moveSpeed = 1;
                _maxContinueTime = 1;
                break;
            case EMoveType.MOVE_V:
                // 垂直上下移动
                _moveDir = Vector3.up;
                _moveSpeed = 1;
                _maxContinueTime = 1;
                break;
        }
        // Starting halfway through the first leg makes it last 0.5 s, so at speed 1 the object
        // goes +0.5, then -1, then +1 units, swinging between start-0.5 and start+0.5.
        _continueTime = 0.5f * _maxContinueTime;
    }

    float _GetRaycastHeight(Vector2 checkDir)
    {
        RaycastHit2D hitVert = Physics2D.Raycast(transform.position, checkDir, 1000, _raycastLayer);
        if (hitVert.transform != null)
        {
            return hitVert.point.y;
        }
        return transform.position.y;
    }

    void Update()
    {
        if (_moveType == EMoveType.STATIC)
        {
            return;
        }

        _continueTime += Time.deltaTime;
        if (_continueTime > _maxContinueTime)
        {
            _continueTime = 0;
            _isPositive = !_isPositive;
        }

        transform.position += _moveDir * Time.deltaTime * _moveSpeed * (_isPositive ? 1 : -1);
    }
}
