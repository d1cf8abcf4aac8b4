/*
 * Keeps one static pool per type argument T, because static fields belong to each closed generic
 * type. GetObj either reuses a listed instance whose isPoolOK flag is true, or clones the prefab
 * under the parent, registers it, runs Init and marks it in use. A subclass calls ReturnPool to
 * flag itself available again. poolNum counts the available entries so that GetObj can skip the
 * scan when there are none.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 资源池控制器
/// 使用说明：脚本组件挂在要管理的物体上。
/// 使用注意：管理的物体不能被删除（发生的情况：物体被父节点删除，物体被游戏装置删除）。
/// </summary>
public abstract class PoolObjMana<T> : MonoBehaviour
{
    /// <summary>
    /// Entries are only added here, never removed, so the list holds every instance created, in use
    /// or not.
    /// </summary>
    private static List<PoolObjMana<T>> poolList = new List<PoolObjMana<T>>();
    private bool isPoolOK = true;//该物体是否可用
    /// <summary>
    /// Number of entries with isPoolOK true: GetObj decrements it on reuse and ReturnPool
    /// increments it.
    /// </summary>
    private static int poolNum = 0;
	
	public static int GetPoolCount(){
		return poolList.Count;
	}
	
    /// <summary>
    /// 获取物体；当前可用数量大于0则获得池中物体，反之则新实例化一个
    /// </summary>
    public static PoolObjMana<T> GetObj(PoolObjMana<T> c, Transform parentTF)
    {
        if (poolNum > 0)//当前还有物体可用
        {
            for (int i = 0; i < poolList.Count; i++)
            {
                if (poolList[i].isPoolOK)
                {
                    poolList[i].isPoolOK = false;
                    poolNum--;
                    return poolList[i];
                }
            }
        }
        //当前没有可用的物体
        PoolObjMana<T> newObj = Instantiate(c, parentTF);
        poolList.Add(newObj);
        // Init runs once per new instance; reused instances do not get it again.
        newObj.Init();
        newObj.isPoolOK = false;
        return newObj;
    }

    /// <summary>
    /// 带最大数量控制的；
    /// 获取物体；当前可用数量大于0则获得池中物体，反之则新实例化一个
    /// </summary>
    public static PoolObjMana<T> GetObj(PoolObjMana<T> c, Transform parentTF, int max)
    {
        // Count minus poolNum is the number in use. With 5 listed, 2 available and max 3, the
        // in-use count is 3 >= 3, so the method returns null.
        if (poolList.Count - poolNum >= max) return null;

        if (poolNum > 0)//当前还有物体可用
        {
            for (int i = 0; i < poolList.Count; i++)
            {
                if (poolList[i].isPoolOK)
                {
                    poolList[i].isPoolOK = false;
                    poolNum--;
                    return poolList[i];
                }
            }
        }
        //当前没有可用的物体
        PoolObjMana<T> newObj = Instantiate(c, parentTF);
        poolList.Add(newObj);
        newObj.Init();
        newObj.isPoolOK = false;
        return newObj;
    }

    /// <summary>
    /// 还回池中；本类中需要自定义调用的方法
    /// </summary>
    protected void ReturnPool()
    {
        isPoolOK = true;
        poolNum++;
    }

    /// <summary>
    /// 该物体是否可用；本类中需要自定义调用的方法
    /// </summary>
    protected bool IsPoolOK()
    {
        return isPoolOK;
    }

    /// <summary>
    /// 初始化方法
    /// </summary>
    protected virtual void Init()
    {

    }
}
