/*
 * Base for spreadsheet-style table assets: resetData fills the rows through the subclass's reset,
 * and the base OnEnable builds the lookup dictionary only after resetData has finished on this
 * instance.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 在数据导出类中 集成ScriptableObject 数据配置表
/// </summary>
public abstract class AbstractConfig : ScriptableObject, IConfig
{
    bool isCreate = true;
    public virtual void OnEnable()
    {
        if (isCreate)
            return;

        //初始化Dict
        initDict();

    }

    public void resetData(List<List<string>> data)
    {
        isCreate = true;
        this.reset(data);
        isCreate = false;
    }


    public abstract void reset(List<List<string>> data);


    protected abstract void generalList();

    protected abstract void initDict();


}
