/*
 * Describes one note position inside a bar: its position as a fraction numerator_/denominator_,
 * its time divdedValue_, the sound IDs to play, the fire type, the long-note end and the BPM.
 * Equality, ordering and hashing all use divdedValue_. Equals and CompareTo allow a 1e-10
 * tolerance.
 */
using UnityEngine;
using System.Collections.Generic;
using Valdezo.Scene.InGame;

namespace Valdezo.Game.NoteData.NoteDataBuilder
{
    public struct BMSNoteMaterial : System.IComparable<BMSNoteMaterial>
    {
        public int numerator_;//分子
        public int denominator_;//分母
        public double divdedValue_;//分けられた時間

        //このノート生成時に鳴らす音のIDを代入しておく
        public List<string> playMusicList_;

        //生成時のタイプとやらをここに置いておく
        public Valdezo.Scene.InGame.NoteType fireNoteType_;

        //ロングノートの終了地点だけ別物です
        public double longNoteEndTime_;
        //bpmをここにおいておく
        public double bpm_;


        public override string ToString()
        {
            string str = string.Empty;
            // playMusicList_ must be non-null here.
            foreach(var pl in playMusicList_)
            {
                str += "playName:  " + pl + ", ";
            }
            return string.Format("BMSNoteMaterial: " + numerator_ + "/" + denominator_ + " divdedValue_: " + divdedValue_ + "  " + str);
        }
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            BMSNoteMaterial data = (BMSNoteMaterial)obj;
            // The values are equal when the two times differ by less than 1e-10 either way. For
            // example, 0.5 and 0.5 + 1e-12 are equal.
            return (data.divdedValue_ - divdedValue_) < 1e-10 && (data.divdedValue_ - divdedValue_) > -1e-10;
        }

        public int CompareTo(BMSNoteMaterial obj)
        {
            //値が等しい、または、0/0小節のときだったら
            double diff = (divdedValue_ - obj.divdedValue_);
            // Two materials that both have numerator_ 0 compare equal even when their times
            // differ. Otherwise the sign of the difference decides: 0.75 against 0.5 gives 1, and
            // 0.5 against 0.75 gives -1.
            if ((diff < 1e-10 && diff > -1e-10) ||
                (numerator_ == 0 && obj.numerator_ == 0))
            {
                return 0;//等しいている。
            }
            return (diff) > 0 ? 1 : -1;//プラスだったら、こっちが大きいと判断し、マイナスだったら、相手が大きいと判断しています。
        }

        public override int GetHashCode()
        {
            return divdedValue_.GetHashCode();
        }

    };
}
