/*
 * Plain data holders for one mail and its Fujie entries, filled by About.OpenEmailListPanel from
 * the server's mail list.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class Email{
    public int ID;
    public int Type; //type=1有附件，type=0无附近
    public string Title;  //标题
    public string Description;  //内容
    public string Sender;  //寄件人
    public string SendTime;  //发送时间
    public bool isRead;  //是否阅读
    public List<Fujie> FujieList = new List<Fujie>();
    
}

public class Fujie
{
    public int ID;
    public int Type;
    public int Num;
}
