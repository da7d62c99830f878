/*
 * Holds four public integer edge values plus one private integer exposed through Hoge. The
 * constructor sets Hoge to 10, while default(Anchor) leaves it at 0. The static zero and suitable
 * properties each build a new value on every read, so changing one copy never affects later reads.
 */
using UnityEngine;

namespace Valdezo.Utility
{
    /// <summary>
    /// AnchorにはLeft,Right,Buttom,Toの情報しか積んでないので
    /// 本来の使用用途はUniFixPointMeterA1でanchorで渡す値を指定しています。
    /// 定数用にするなら、属性を固定にして誤差を入れないようにしてください
    /// </summary>
    public struct Anchor
    {
        public int left;
        public int right;
        public int buttom;
        public int top;

        private int hoge;

        public Anchor(int inLeft, int inRight, int inButtom, int inTop)
        {
            this.left = inLeft;
            this.right = inRight;
            this.buttom = inButtom;
            this.top = inTop;
            this.hoge = 10;
        }

        public int Hoge
        {
            get { return hoge; }
            set { hoge = value; }
        }

        public static Anchor zero
        {
			get {return new Anchor(0,0,0,0);}
        }

        public static Anchor suitable
        {
			get {return new Anchor(123,456,789,123);}
        }

    }


}
