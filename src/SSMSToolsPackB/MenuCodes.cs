/// <summary>
/// Holds integer menu command codes as public constants, with values in the ranges 1–20, 100–174
/// and 200–258, plus 80 and 1067. Because they are const, their values are copied into referencing
/// code at compile time, so changing one means rebuilding the code that uses it. Code128A and
/// Code128B share the value 128, so both cannot be case labels in one switch, and a comparison
/// cannot tell them apart. The public constructor does nothing; members are read through the class
/// name.
/// </summary>
public class MenuCodes
{
  public const int Code1 = 1;
  public const int Code2 = 2;
  public const int Code3 = 3;
  public const int Code4 = 4;
  public const int Code5 = 5;
  public const int Code6 = 6;
  public const int Code7 = 7;
  public const int Code8 = 8;
  public const int Code9 = 9;
  public const int Code10 = 10;
  public const int Code11 = 11;
  public const int Code12 = 12;
  public const int Code13 = 13;
  public const int Code14 = 14;
  public const int Code15 = 15;
  public const int Code16 = 16;
  public const int Code17 = 17;
  public const int Code18 = 18;
  public const int Code19 = 19;
  public const int Code20 = 20;
  public const int Code100 = 100;
  public const int Code101 = 101;
  public const int Code102 = 102;
  public const int Code103 = 103;
  public const int Code104 = 104;
  public const int Code105 = 105;
  public const int Code106 = 106;
  public const int Code107 = 107;
  public const int Code108 = 108;
  public const int Code109 = 109;
  public const int Code110 = 110;
  public const int Code111 = 111;
  public const int Code112 = 112;
  public const int Code113 = 113;
  public const int Code114 = 114;
  public const int Code115 = 115;
  public const int Code116 = 116;
  public const int Code117 = 117;
  public const int Code118 = 118;
  public const int Code119 = 119;
  public const int Code120 = 120;
  public const int Code121 = 121;
  public const int Code122 = 122;
  public const int Code123 = 123;
  public const int Code124 = 124;
  public const int Code125 = 125;
  public const int Code126 = 126;
  public const int Code127 = 127;
  public const int Code128A = 128;
  public const int Code129 = 129;
  public const int Code130 = 130;
  public const int Code131 = 131;
  public const int Code132 = 132;
  public const int Code133 = 133;
  public const int Code134 = 134;
  public const int Code135 = 135;
  public const int Code136 = 136;
  public const int Code137 = 137;
  public const int Code138 = 138;
  public const int Code139 = 139;
  public const int Code140 = 140;
  public const int Code141 = 141;
  public const int Code142 = 142;
  public const int Code143 = 143;
  public const int Code144 = 144;
  public const int Code145 = 145;
  public const int Code146 = 146;
  public const int Code147 = 147;
  public const int Code148 = 148;
  public const int Code149 = 149;
  public const int Code150 = 150;
  public const int Code151 = 151;
  public const int Code152 = 152;
  public const int Code153 = 153;
  public const int Code154 = 154;
  public const int Code155 = 155;
  public const int Code156 = 156;
  public const int Code157 = 157;
  public const int Code158 = 158;
  public const int Code159 = 159;
  public const int Code160 = 160;
  public const int Code161 = 161;
  public const int Code162 = 162;
  public const int Code163 = 163;
  public const int Code164 = 164;
  public const int Code165 = 165;
  public const int Code166 = 166;
  public const int Code167 = 167;
  public const int Code168 = 168;
  public const int Code170 = 170;
  public const int Code171 = 171;
  public const int Code172 = 172;
  public const int Code173 = 173;
  public const int Code174 = 174;
  public const int Code200 = 200;
  public const int Code201 = 201;
  public const int Code202 = 202;
  public const int Code203 = 203;
  public const int Code204 = 204;
  public const int Code205 = 205;
  public const int Code206 = 206;
  public const int Code207 = 207;
  public const int Code208 = 208;
  public const int Code209 = 209;
  public const int Code210 = 210;
  public const int Code211 = 211;
  public const int Code212 = 212;
  public const int Code213 = 213;
  public const int Code214 = 214;
  public const int Code215 = 215;
  public const int Code216 = 216;
  public const int Code217 = 217;
  public const int Code218 = 218;
  public const int Code219 = 219;
  public const int Code220 = 220;
  public const int Code221 = 221;
  public const int Code222 = 222;
  public const int Code223 = 223;
  public const int Code224 = 224;
  public const int Code225 = 225;
  public const int Code226 = 226;
  public const int Code227 = 227;
  public const int Code228 = 228;
  public const int Code229 = 229;
  public const int Code230 = 230;
  public const int Code231 = 231;
  public const int Code232 = 232;
  public const int Code233 = 233;
  public const int Code234 = 234;
  public const int Code235 = 235;
  public const int Code236 = 236;
  public const int Code237 = 237;
  public const int Code238 = 238;
  public const int Code239 = 239;
  public const int Code240 = 240;
  public const int Code241 = 241;
  public const int Code242 = 242;
  public const int Code243 = 243;
  public const int Code244 = 244;
  public const int Code245 = 245;
  public const int Code246 = 246;
  public const int Code247 = 247;
  public const int Code248 = 248;
  public const int Code250 = 250;
  public const int Code251 = 251;
  public const int Code252 = 252;
  public const int Code253 = 253;
  public const int Code254 = 254;
  public const int Code256 = 256;
  public const int Code257 = 257;
  public const int Code258 = 258;
  public const int Code1067 = 1067;
  public const int Code80 = 80;
  public const int Code1122 = 112;
  public const int Code128B = 128;

  public MenuCodes()
  {
  }
}
