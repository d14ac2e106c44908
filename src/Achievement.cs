/*
 * Displays one achievement entry: Start writes the order number Num into NumText, and SetTextValue
 * fills the name, coin reward and multiplier labels, with the multiplier defaulting to x1.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class Achievement : MonoBehaviour
{
    public Sprite backSpr;              //图片
    public Text NumText;                //顺序
    public Text NameText;                //名称

    public Text CoinText;               //金币奖励
    public Text MultipleText;           //乘倍
    public int Num;                     //顺序

    //设置提示框文字
    public void SetTextValue(string _name, string _coin, string _multi = "x1")
    {
        NameText.text = _name;
        CoinText.text = _coin;
        MultipleText.text = _multi;
    }

    void Start()
    {
        NumText.text = Num.ToString();
    }

    void Update()
    {
        
    }


}
