/*
 * Defines the numeric ids of avatar behaviour scripts as static fields Script_1 to Script_292,
 * each holding the number in its own name. The condition modules pass these ids into
 * AvatarBehaviourPlayData, their ScriptIds lists and their read checks. They read only the static
 * fields and never create an instance.
 */
using UnityEngine;

namespace Valdezo.Avatar
{
    /// <summary>
    /// The fields are static readonly rather than const, so they cannot serve as switch case labels
    /// or attribute arguments, and other assemblies read the values at run time instead of copying
    /// them in.
    /// </summary>
    public class AvatarBehaviourConst : MonoBehaviour
    {
        /// <summary>
        /// Values run from 1 to 292 with no gaps and no repeats. Changing one value changes the
        /// script behind every use of that name at once.
        /// </summary>
        public static readonly int Script_1 = 1;
        public static readonly int Script_2 = 2;
        public static readonly int Script_3 = 3;
        public static readonly int Script_4 = 4;
        public static readonly int Script_5 = 5;
        public static readonly int Script_6 = 6;
        public static readonly int Script_7 = 7;
        public static readonly int Script_8 = 8;
        public static readonly int Script_9 = 9;
        public static readonly int Script_10 = 10;
        public static readonly int Script_11 = 11;
        public static readonly int Script_12 = 12;
        public static readonly int Script_13 = 13;
        public static readonly int Script_14 = 14;
        public static readonly int Script_15 = 15;
        public static readonly int Script_16 = 16;
        public static readonly int Script_17 = 17;
        public static readonly int Script_18 = 18;
        public static readonly int Script_19 = 19;
        public static readonly int Script_20 = 20;
        public static readonly int Script_21 = 21;
        public static readonly int Script_22 = 22;
        public static readonly int Script_23 = 23;
        public static readonly int Script_24 = 24;
        public static readonly int Script_25 = 25;
        public static readonly int Script_26 = 26;
        public static readonly int Script_27 = 27;
        public static readonly int Script_28 = 28;
        /// <summary> この着せ替えを見るのは始めて </summary>
        public static readonly int Script_29 = 29;
        /// <summary>
        /// Script_30 to 37 form four pairs, one per time zone, and ConditionModuleTimeZone picks
        /// within a pair with equal chance. The last pair is the fallback when zones 1 to 3 all
        /// judge false.
        /// </summary>
        public static readonly int Script_30 = 30;
        public static readonly int Script_31 = 31;
        public static readonly int Script_32 = 32;
        public static readonly int Script_33 = 33;
        public static readonly int Script_34 = 34;
        public static readonly int Script_35 = 35;
        public static readonly int Script_36 = 36;
        public static readonly int Script_37 = 37;
        /// <summary>
        /// Script_38 to 40 are the high-score words lines for avatars at level 20 or below. This
        /// tier also covers an avatar missing from the player's list, which counts as level 0.
        /// </summary>
        public static readonly int Script_38 = 38;
        public static readonly int Script_39 = 39;
        public static readonly int Script_40 = 40;
        /// <summary>
        /// Script_41 sits between two word tiers, yet neither tier nor the high-score ScriptIds
        /// list includes it; the same holds for 45, 49 and 53.
        /// </summary>
        public static readonly int Script_41 = 41;
        /// <summary>
        /// Script_42 to 44 are the words tier for levels 21 to 40.
        /// </summary>
        public static readonly int Script_42 = 42;
        public static readonly int Script_43 = 43;
        public static readonly int Script_44 = 44;
        public static readonly int Script_45 = 45;
        /// <summary>
        /// Script_46 to 48 are the words tier for levels 41 to 60.
        /// </summary>
        public static readonly int Script_46 = 46;
        public static readonly int Script_47 = 47;
        public static readonly int Script_48 = 48;
        public static readonly int Script_49 = 49;
        /// <summary>
        /// Script_50 to 52 are the words tier for levels 61 to 80.
        /// </summary>
        public static readonly int Script_50 = 50;
        public static readonly int Script_51 = 51;
        public static readonly int Script_52 = 52;
        public static readonly int Script_53 = 53;
        /// <summary>
        /// Script_54 to 56 are the words tier for every level above 80, with no upper cap.
        /// </summary>
        public static readonly int Script_54 = 54;
        public static readonly int Script_55 = 55;
        public static readonly int Script_56 = 56;
        public static readonly int Script_57 = 57;
        public static readonly int Script_58 = 58;
        public static readonly int Script_59 = 59;
        public static readonly int Script_60 = 60;
        public static readonly int Script_61 = 61;
        public static readonly int Script_62 = 62;
        public static readonly int Script_63 = 63;
        /// <summary>
        /// Script_64 and 65 are the high-score lines. They are used after play, on a second update
        /// while playing, and on a roll of 76 to 99 from the third update on.
        /// </summary>
        public static readonly int Script_64 = 64;
        public static readonly int Script_65 = 65;
        public static readonly int Script_66 = 66;
        public static readonly int Script_67 = 67;
        public static readonly int Script_68 = 68;
        public static readonly int Script_69 = 69;
        public static readonly int Script_70 = 70;
        public static readonly int Script_71 = 71;
        /// <summary> 大会誘導 </summary>
        public static readonly int Script_72 = 72;
        public static readonly int Script_73 = 73;
        /// <summary>
        /// ConditionModuleTalkAvailable offers this id once per avatar, to the first qualifying
        /// avatar in standard order.
        /// </summary>
        public static readonly int Script_74 = 74;
        /// <summary>
        /// Both favourite modules use this one id, so their lines share read state and cannot be
        /// told apart by script id alone.
        /// </summary>
        public static readonly int Script_75 = 75;
        /// <summary>
        /// Script_76 is used three ways. ConditionModuleVisited offers it once per avatar,
        /// ConditionModuleVisitedInfinite offers it again without a read check, and
        /// ConditionModuleTalkAvailable treats a read of it as proof of a visit.
        /// </summary>
        public static readonly int Script_76 = 76;
        public static readonly int Script_77 = 77;
        public static readonly int Script_78 = 78;
        public static readonly int Script_79 = 79;
        public static readonly int Script_80 = 80;
        public static readonly int Script_81 = 81;
        public static readonly int Script_82 = 82;
        public static readonly int Script_83 = 83;
        public static readonly int Script_84 = 84;
        public static readonly int Script_85 = 85;
        public static readonly int Script_86 = 86;
        public static readonly int Script_87 = 87;
        public static readonly int Script_88 = 88;
        public static readonly int Script_89 = 89;
        public static readonly int Script_90 = 90;
        public static readonly int Script_91 = 91;
        public static readonly int Script_92 = 92;
        public static readonly int Script_93 = 93;
        public static readonly int Script_94 = 94;
        public static readonly int Script_95 = 95;
        public static readonly int Script_96 = 96;
        public static readonly int Script_97 = 97;
        public static readonly int Script_98 = 98;
        public static readonly int Script_99 = 99;
        public static readonly int Script_100 = 100;
        public static readonly int Script_101 = 101;
        public static readonly int Script_102 = 102;
        public static readonly int Script_103 = 103;
        public static readonly int Script_104 = 104;
        public static readonly int Script_105 = 105;
        public static readonly int Script_106 = 106;
        public static readonly int Script_107 = 107;
        public static readonly int Script_108 = 108;
        public static readonly int Script_109 = 109;
        public static readonly int Script_110 = 110;
        public static readonly int Script_111 = 111;
        public static readonly int Script_112 = 112;
        public static readonly int Script_113 = 113;
        public static readonly int Script_114 = 114;
        public static readonly int Script_115 = 115;
        public static readonly int Script_116 = 116;
        public static readonly int Script_117 = 117;
        public static readonly int Script_118 = 118;
        public static readonly int Script_119 = 119;
        public static readonly int Script_120 = 120;
        public static readonly int Script_121 = 121;
        public static readonly int Script_122 = 122;
        public static readonly int Script_123 = 123;
        public static readonly int Script_124 = 124;
        public static readonly int Script_125 = 125;
        public static readonly int Script_126 = 126;
        public static readonly int Script_127 = 127;
        public static readonly int Script_128 = 128;
        public static readonly int Script_129 = 129;
        public static readonly int Script_130 = 130;
        public static readonly int Script_131 = 131;
        public static readonly int Script_132 = 132;
        public static readonly int Script_133 = 133;
        public static readonly int Script_134 = 134;
        public static readonly int Script_135 = 135;
        public static readonly int Script_136 = 136;
        public static readonly int Script_137 = 137;
        public static readonly int Script_138 = 138;
        public static readonly int Script_139 = 139;
        public static readonly int Script_140 = 140;
        public static readonly int Script_141 = 141;
        public static readonly int Script_142 = 142;
        public static readonly int Script_143 = 143;
        public static readonly int Script_144 = 144;
        public static readonly int Script_145 = 145;
        public static readonly int Script_146 = 146;
        public static readonly int Script_147 = 147;
        public static readonly int Script_148 = 148;
        public static readonly int Script_149 = 149;
        public static readonly int Script_150 = 150;
        public static readonly int Script_151 = 151;
        public static readonly int Script_152 = 152;
        /// <summary> 着替えてくれたかどうか内容</summary>
        public static readonly int Script_153 = 153;
        /// <summary>
        /// Script_153 is the only id in this stretch referenced by a condition module, through
        /// ConditionModuleNotChangeCostume's read check and play data.
        /// </summary>
        public static readonly int Script_154 = 154;
        public static readonly int Script_155 = 155;
        public static readonly int Script_156 = 156;
        public static readonly int Script_157 = 157;
        public static readonly int Script_158 = 158;
        public static readonly int Script_159 = 159;
        public static readonly int Script_160 = 160;
        public static readonly int Script_161 = 161;
        public static readonly int Script_162 = 162;
        public static readonly int Script_163 = 163;
        public static readonly int Script_164 = 164;
        public static readonly int Script_165 = 165;
        public static readonly int Script_166 = 166;
        public static readonly int Script_167 = 167;
        public static readonly int Script_168 = 168;
        public static readonly int Script_169 = 169;
        public static readonly int Script_170 = 170;
        public static readonly int Script_171 = 171;
        public static readonly int Script_172 = 172;
        public static readonly int Script_173 = 173;
        public static readonly int Script_174 = 174;
        public static readonly int Script_175 = 175;
        public static readonly int Script_176 = 176;
        public static readonly int Script_177 = 177;
        public static readonly int Script_178 = 178;
        public static readonly int Script_179 = 179;
        public static readonly int Script_180 = 180;
        public static readonly int Script_181 = 181;
        public static readonly int Script_182 = 182;
        public static readonly int Script_183 = 183;
        public static readonly int Script_184 = 184;
        public static readonly int Script_185 = 185;
        public static readonly int Script_186 = 186;
        public static readonly int Script_187 = 187;
        public static readonly int Script_188 = 188;
        public static readonly int Script_189 = 189;
        public static readonly int Script_190 = 190;
        public static readonly int Script_191 = 191;
        public static readonly int Script_192 = 192;
        public static readonly int Script_193 = 193;
        public static readonly int Script_194 = 194;
        public static readonly int Script_195 = 195;
        public static readonly int Script_196 = 196;
        public static readonly int Script_197 = 197;
        public static readonly int Script_198 = 198;
        public static readonly int Script_199 = 199;
        public static readonly int Script_200 = 200;
        public static readonly int Script_201 = 201;
        public static readonly int Script_202 = 202;
        public static readonly int Script_203 = 203;
        public static readonly int Script_204 = 204;
        public static readonly int Script_205 = 205;
        public static readonly int Script_206 = 206;
        public static readonly int Script_207 = 207;
        public static readonly int Script_208 = 208;
        public static readonly int Script_209 = 209;
        public static readonly int Script_210 = 210;
        public static readonly int Script_211 = 211;
        public static readonly int Script_212 = 212;
        public static readonly int Script_213 = 213;
        public static readonly int Script_214 = 214;
        public static readonly int Script_215 = 215;
        public static readonly int Script_216 = 216;
        public static readonly int Script_217 = 217;
        public static readonly int Script_218 = 218;
        public static readonly int Script_219 = 219;
        public static readonly int Script_220 = 220;
        public static readonly int Script_221 = 221;
        public static readonly int Script_222 = 222;
        public static readonly int Script_223 = 223;
        public static readonly int Script_224 = 224;
        public static readonly int Script_225 = 225;
        public static readonly int Script_226 = 226;
        public static readonly int Script_227 = 227;
        public static readonly int Script_228 = 228;
        public static readonly int Script_229 = 229;
        public static readonly int Script_230 = 230;
        public static readonly int Script_231 = 231;
        public static readonly int Script_232 = 232;
        public static readonly int Script_233 = 233;
        public static readonly int Script_234 = 234;
        public static readonly int Script_235 = 235;
        public static readonly int Script_236 = 236;
        public static readonly int Script_237 = 237;
        public static readonly int Script_238 = 238;
        public static readonly int Script_239 = 239;
        public static readonly int Script_240 = 240;
        public static readonly int Script_241 = 241;
        public static readonly int Script_242 = 242;
        public static readonly int Script_243 = 243;
        public static readonly int Script_244 = 244;
        public static readonly int Script_245 = 245;
        public static readonly int Script_246 = 246;
        public static readonly int Script_247 = 247;
        public static readonly int Script_248 = 248;
        public static readonly int Script_249 = 249;
        public static readonly int Script_250 = 250;
        public static readonly int Script_251 = 251;
        public static readonly int Script_252 = 252;
        public static readonly int Script_253 = 253;
        public static readonly int Script_254 = 254;
        public static readonly int Script_255 = 255;
        public static readonly int Script_256 = 256;
        public static readonly int Script_257 = 257;
        public static readonly int Script_258 = 258;
        public static readonly int Script_259 = 259;
        public static readonly int Script_260 = 260;
        public static readonly int Script_261 = 261;
        public static readonly int Script_262 = 262;
        public static readonly int Script_263 = 263;
        public static readonly int Script_264 = 264;
        public static readonly int Script_265 = 265;
        public static readonly int Script_266 = 266;
        public static readonly int Script_267 = 267;
        public static readonly int Script_268 = 268;
        public static readonly int Script_269 = 269;
        public static readonly int Script_270 = 270;
        public static readonly int Script_271 = 271;
        public static readonly int Script_272 = 272;
        public static readonly int Script_273 = 273;
        public static readonly int Script_274 = 274;
        public static readonly int Script_275 = 275;
        public static readonly int Script_276 = 276;
        public static readonly int Script_277 = 277;
        public static readonly int Script_278 = 278;
        public static readonly int Script_279 = 279;
        public static readonly int Script_280 = 280;
        public static readonly int Script_281 = 281;
        public static readonly int Script_282 = 282;
        public static readonly int Script_283 = 283;
        public static readonly int Script_284 = 284;
        public static readonly int Script_285 = 285;
        public static readonly int Script_286 = 286;
        public static readonly int Script_287 = 287;
        public static readonly int Script_288 = 288;
        public static readonly int Script_289 = 289;
        public static readonly int Script_290 = 290;
        public static readonly int Script_291 = 291;
        /// <summary>
        /// Highest id defined. Modules list every id they use explicitly, so adding a field changes
        /// nothing until some module references it in its ScriptIds and Execute.
        /// </summary>
        public static readonly int Script_292 = 292;
    }
}
