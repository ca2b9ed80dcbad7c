/*
 * A MonoBehaviour holding a reactive integer. Awake publishes itself as the shared instance, Start
 * logs on each value, Space increments the value and A disposes the property, which ends its
 * subscriptions.
 */
using UniRx;
using UnityEngine;

/// <summary>
/// Demo模块
/// </summary>
public class Demo : MonoBehaviour
{
    /// <summary>
    /// Demo模块
    /// </summary>
    public static Demo instance;

    /// <summary>
    /// 整数响应式属性
    /// </summary>
    public ReactiveProperty<int> rxInt = new ReactiveProperty<int>();





    private void Awake()
    {
        instance = this;   // 使自身成为Demo模块的实例
    }




    private void Start()
    {
        // 当rxInt的值发生改变时，会打印一串值＝>{Demo}
        rxInt.Subscribe(v =>
        {
            Debug.Log("Demo ");
        });
    }



    /// <summary>
    /// 当输入空格时，rxInt的值就会改变，
    /// </summary>
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            // Incrementing always changes the value, so every press notifies subscribers such as
            // TestObserver.
            rxInt.Value++;
        }



        if (Input.GetKeyDown(KeyCode.A))
        {
            rxInt.Dispose();  //安全回收 
        }
    }
}
