using UnityEngine;

public enum UnDoCommandType
{
    Null = 0,     //空状态  
    Jump = 1,     //跳跃
    Roll = 2,     //翻滚
}
