using UniRx;
using UnityEngine;

/// <summary>
/// 测试观察者
/// </summary>
public class TestObserver : MonoBehaviour
{
    /// <summary>
    /// 这是一个用于自动回收处理的接口
    /// 当调用Dispose方法时，它可以以正确和安全的方式
    /// 配置对象的所有非托管资源，不删除对象资源
    /// </summary>
    private System.IDisposable dis;


    /// <summary>
    /// CompositeDisposable包含IDisposable列表。
    /// 您可以添加新的一次性。
    /// 软件处理这些对象时，
    /// 当CompositeDisposable被处理时，所有的一次性都被处理。
    /// </summary>
    private CompositeDisposable disposables = new CompositeDisposable();




    /// <summary>
    /// Demo.instance must already be set by Demo.Awake, otherwise this throws.
    /// </summary>
    private void Start()
    {
        Demo.instance.rxInt    // 当rxInt的值发生改变的时候，就会打印一串值
        .Subscribe(v =>
        {
            Debug.Log("Go " + v + gameObject.name);
        })
        .AddTo(disposables);//会把结果返回到一个集合里，该集合调用Clear接口，可以销毁
    }



    private void Update()
    {
    }




    /// <summary>
    /// 这个脚本被摧毁了
    /// 该脚本的所有订阅可以被破坏
    /// </summary>
    private void OnDestroy()
    {
        // Clear disposes every subscription, so the destroyed object's callback stops running.
        disposables.Clear();
    }
}
