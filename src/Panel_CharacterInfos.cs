/*
 * A leaderboard panel. Each character's score stream is sampled every half second, and any sample
 * re-sorts the shared chaDatas list in place and rewrites the rows from the top. Rows are the
 * View_CharacterInfo children found once in Awake, in hierarchy order, and only as many rows as
 * both counts allow are filled.
 */
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using Zenject;
using UniRx.Triggers;

public class Panel_CharacterInfos : MonoBehaviour
{
    [Inject] readonly Model_Game _Game;

    public Transform layout_Views;

    private View_CharacterInfo[] views;

    Color color_PlayerName = new Color(88f / 255f, 1f, 0);

    private void Awake()
    {
        views = layout_Views.GetComponentsInChildren<View_CharacterInfo>();
    }

    private void Start()
    {
        for (int i = 0; i < _Game.chaDatas.Count; i++)
        {
            _Game.chaDatas[i].rxScore.Sample(System.TimeSpan.FromSeconds(0.5f))
                .Where(_ => this != null)
                .Subscribe(v =>
                {
                    // Sorting mutates the model's own list, so an index into chaDatas held
                    // elsewhere may point at a different character afterwards.
                    _Game.chaDatas.Sort();

                    for (int j = 0; j < Mathf.Min(views.Length, _Game.chaDatas.Count); j++)
                    {
                        views[j].text_Name.text = _Game.chaDatas[j].name;
                        views[j].text_Name.color = _Game.chaDatas[j].type == CharacterType.Player ? color_PlayerName : Color.black;

                        views[j].text_Score.text = _Game.chaDatas[j].rxScore.Value.ToString();
                    }
                });
        }
    }
}
