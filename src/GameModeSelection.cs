/*
 * Keeps a table of shooting levels and the reward-video hooks as static state that other scripts
 * read. A built-in XML string lists pistol, rifle and sniper levels. ParseLocalXML always parses
 * that string, while ParseWebXML parses a string saved in PlayerPrefs under "levelsxml" when one
 * is present. Both rebuild the three static PrecisionLevel arrays by reading each level's child
 * elements by position, so code that indexes those arrays depends on one of them having run. The
 * component part keeps its GameObject across scene loads, plays a button sound, calls into the
 * Android activity about reward videos, and takes string callbacks that set the video flag or
 * unlock a weapon.
 */
using UnityEngine;
using System.Xml;

/// <summary>
/// One instance per scene object, but nearly all of its state is static, so every instance and
/// every scene shares the same level arrays, flags and button clip.
/// </summary>
public class GameModeSelection : MonoBehaviour
{
	/// <summary>
	/// Within this class, IzAS_statusRewardVideo writes this flag and DaLiImaVideo returns it, so
	/// it holds whatever the most recent status callback reported.
	/// </summary>
	public static bool imaRewardVideo;
	/// <summary>
	/// This field and the static flags and counters after it hold one value for the whole running
	/// game and keep it when scenes change, because they belong to the type rather than to an
	/// instance.
	/// </summary>
	public static bool firstStart;
	public static bool shuffled;
	public static bool shownFirstStartAd;
	/// <summary>
	/// Awake sets this back to false every time an instance wakes, whatever value earlier code left
	/// in it.
	/// </summary>
	public static bool PassSelection;
	/// <summary>
	/// Awake reads this flag: while it is false, the waking object is marked to survive scene
	/// loads; once true, new instances are left to be destroyed with their scene.
	/// </summary>
	public static bool FirstLoading;
	public static bool imagesLoaded;
	public static int trackLevelAttempts;
	public static int trackButtonClicks;
    /// <summary>
    /// Clip assigned on the component; Awake copies it into the static nextButtonAudio so
    /// PlayBackAudio can use it.
    /// </summary>
    public AudioClip aclip;
    /// <summary>
    /// Static copy of aclip, so the instance that ran Awake last decides which clip every
    /// PlayBackAudio call plays, including calls on other instances.
    /// </summary>
    public static AudioClip nextButtonAudio;
    static AudioSource asrc;

	[HideInInspector]
	public static PrecisionLevel[] pistolLevels;
	/// <summary>
	/// Rebuilt by both parse methods as a 50-slot array filled from the rifleLevel elements in
	/// document order, in the same loop as pistolLevels.
	/// </summary>
	public static PrecisionLevel[] rifleLevels;
	/// <summary>
	/// Rebuilt by both parse methods as a 30-slot array filled from the sniperLevel elements in
	/// document order.
	/// </summary>
	public static PrecisionLevel[] sniperLevels;

    public static bool xmlParsed;
    /// <summary>
    /// Set to true by IzAS_OdgledaoVideo right before it asks the UI to unlock.
    /// </summary>
    public static bool unlockWeapon;

	/// <summary>
	/// Built-in level table, parsed by ParseLocalXML and used by ParseWebXML when nothing is saved.
	/// It has 50 pistolLevel, 50 rifleLevel and 30 sniperLevel elements, each with six children in
	/// a fixed order: id, distance, ammo, reqScore, timer, time. The parsers read children by
	/// position and skip the id, so inserting, removing or reordering a child shifts every field.
	/// For example, the eleventh pistol entry (5, 7, 60, true, 6) becomes pistolLevels[10] with
	/// targetDistance 5, numberOfAmmo 7, reqScore 60, useTimer true and time 6. The XML comments
	/// between groups are not elements, so they do not change the per-tag indexes.
	/// </summary>
	static string internalXML = "<levels>"+ 
			"<!-- PISTOL LEVELS START HERE -->"+ 
			"<pistolLevel>"+
			"<id tag=\"LevelID\">Level1</id>"+ 
			"<distance>5</distance>"+ 
			"<ammo>10</ammo>"+ 
			"<reqScore>64</reqScore>"+ 
			"<timer>false</timer>"+ 
			"<time>0</time>"+ 
			"</pistolLevel>"+
			"<pistolLevel>"+
			"<id tag=\"LevelID\">Level2</id>"+ 
			"<distance>10</distance>"+ 
			"<ammo>10</ammo>"+ 
			"<reqScore>75</reqScore>"+ 
			"<timer>false</timer>"+ 
			"<time>0</time>"+ 
			"</pistolLevel>"+ 
			"<pistolLevel>"+ 
			"<id tag=\"LevelID\">Level3</id>"+ 
			"<distance>20</distance>"+ 
			"<ammo>10</ammo>"+ 
			"<reqScore>80</reqScore>"+
			"<timer>false</timer>"+
			"<time>0</time>"+ 
			"</pistolLevel>"+ 
			"<pistolLevel>"+
			"<id tag=\"LevelID\">Level4</id>"+
			"<distance>40</distance>"+
			"<ammo>10</ammo>"+
			"<reqScore>75</reqScore>"+
			"<timer>false</timer>"+
			"<time>0</time>"+
			"</pistolLevel>"+
			"<pistolLevel>"+
			"<id tag=\"LevelID\">Level5</id>"+
			"<distance>50</distance>"+
			"<ammo>20</ammo>"+
			"<reqScore>172</reqScore>"+
			"<timer>false</timer>"+
			"<time>0</time>"+
			"</pistolLevel>"+
			"<pistolLevel>"+
			"<id tag=\"LevelID\">Level6</id>"+
			"<distance>60</distance>"+
			"<ammo>20</ammo>"+
			"<reqScore>173</reqScore>"+
			"<timer>false</timer>"+
			"<time>0</time>"+
			"</pistolLevel>"+
			"<pistolLevel>"+
			"<id tag=\"LevelID\">Level7</id>"+
			"<distance>70</distance>"+
			"<ammo>10</ammo>"+
			"<reqScore>86</reqScore>"+
			"<timer>false</timer>"+
			"<time>0</time>"+
			"</pistolLevel>"+
			"<pistolLevel>"+
			"<id tag=\"LevelID\">Level8</id>"+
			"<distance>80</distance>"+
			"<ammo>10</ammo>"+
			"<reqScore>85</reqScore>"+
			"<timer>false</timer>"+
			"<time>0</time>"+
			"</pistolLevel>"+
			"<pistolLevel>"+
			"<id tag=\"LevelID\">Level9</id>"+
			"<distance>90</distance>"+
			"<ammo>15</ammo>"+
			"<reqScore>125</reqScore>"+
			"<timer>false</timer>"+
			"<time>0</time>"+
			"</pistolLevel>"+
			"<pistolLevel>"+
			"<id tag=\"LevelID\">Level10</id>"+
			"<distance>100</distance>"+
			"<ammo>15</ammo>"+
			"<reqScore>125</reqScore>"+
			"<timer>false</timer>"+
			"<time>0</time>"+
			"</pistolLevel>"+
			"<pistolLevel>"+
			"<id tag=\"LevelID\">Level11</id>"+
			"<distance>5</distance>"+
			"<ammo>7</ammo>"+
			"<reqScore>60</reqScore>"+
			"<timer>true</timer>"+
			"<time>6</time>"+
			"</pistolLevel>"+
			"<pistolLevel>"+
			"<id tag=\"LevelID\">Level12</id>"+
			"<distance>10</distance>"+
			"<ammo>7</ammo>"+
			"<reqScore>62</reqScore>"+
			"<timer>true</timer>"+
			"<time>6</time>"+
			"</pistolLevel>"+
			"<pistolLevel>"+
			"<id tag=\"LevelID\">Level13</id>"+
			"<distance>20</distance>"+
			"<ammo>5</ammo>"+
			"<reqScore>45</reqScore>"+
			"<timer>true</timer>"+
			"<time>5</time>"+
			"</pistolLevel>"+
			"<pistolLevel>"+
			"<id tag=\"LevelID\">Level14</id>"+
			"<distance>40</distance>"+
			"<ammo>7</ammo>"+
			"<reqScore>62</reqScore>"+
			"<timer>true</timer>"+
			"<time>7</time>"+
			"</pistolLevel>"+
			"<pistolLevel>"+
			"<id tag=\"LevelID\">Level15</id>"+
			"<distance>50</distance>"+
			"<ammo>5</ammo>"+
			"<reqScore>46</reqScore>"+
			"<timer>true</timer>"+
			"<time>8</time>"+
			"</pistolLevel>"+
			"<pistolLevel>"+
			"<id tag=\"LevelID\">Level16</id>"+
			"<distance>60</distance>"+
			"<ammo>6</ammo>"+
			"<reqScore>50</reqScore>"+
			"<timer>true</timer>"+
			"<time>4</time>"+
			"</pistolLevel>"+
			"<pistolLevel>"+
			"<id tag=\"LevelID\">Level17</id>"+
			"<distance>70</distance>"+
			"<ammo>7</ammo>"+
			"<reqScore>60</reqScore>"+
			"<timer>true</timer>"+
			"<time>9</time>"+
			"</pistolLevel>"+
			"<pistolLevel>"+
			"<id tag=\"LevelID\">Level18</id>"+
			"<distance>80</distance>"+
			"<ammo>3</ammo>"+
			"<reqScore>24</reqScore>"+
			"<timer>true</timer>"+
			"<time>4</time>"+
			"</pistolLevel>"+
			"<pistolLevel>"+
			"<id tag=\"LevelID\">Level19</id>"+
			"<distance>90</distance>"+
			"<ammo>6</ammo>"+
			"<reqScore>54</reqScore>"+
			"<timer>true</timer>"+
			"<time>8</time>"+
			"</pistolLevel>"+
			"<pistolLevel>"+
			"<id tag=\"LevelID\">Level20</id>"+
			"<distance>100</distance>"+
			"<ammo>7</ammo>"+
			"<reqScore>60</reqScore>"+
			"<timer>true</timer>"+
			"<time>7</time>"+
			"</pistolLevel>"+
			"<pistolLevel>"+
			"<id tag=\"LevelID\">Level21</id>"+
			"<distance>10</distance>"+
			"<ammo>6</ammo>"+
			"<reqScore>56</reqScore>"+
			"<timer>true</timer>"+
			"<time>7</time>"+
			"</pistolLevel>"+
			"<pistolLevel>"+
			"<id tag=\"LevelID\">Level22</id>"+
			"<distance>100</distance>"+
			"<ammo>5</ammo>"+
			"<reqScore>45</reqScore>"+
			"<timer>true</timer>"+
			"<time>6</time>"+
			"</pistolLevel>"+
			"<pistolLevel>"+
			"<id tag=\"LevelID\">Level23</id>"+
			"<distance>20</distance>"+
			"<ammo>4</ammo>"+
			"<reqScore>37</reqScore>"+
			"<timer>true</timer>"+
			"<time>5</time>"+
			"</pistolLevel>"+
			"<pistolLevel>"+
			"<id tag=\"LevelID\">Level24</id>"+
			"<distance>80</distance>"+
			"<ammo>7</ammo>"+
			"<reqScore>65</reqScore>"+
			"<timer>true</timer>"+
			"<time>8</time>"+
			"</pistolLevel>"+
			"<pistolLevel>"+
			"<id tag=\"LevelID\">Level25</id>"+
			"<distance>30</distance>"+
			"<ammo>6</ammo>"+
			"<reqScore>55</reqScore>"+
			"<timer>true</timer>"+
			"<time>7</time>"+
			"</pistolLevel>"+
			"<pistolLevel>"+
			"<id tag=\"LevelID\">Level26</id>"+
			"<distance>70</distance>"+
			"<ammo>2</ammo>"+
			"<reqScore>19</reqScore>"+
			"<timer>true</timer>"+
			"<time>3</time>"+
			"</pistolLevel>"+
			"<pistolLevel>"+
			"<id tag=\"LevelID\">Level27</id>"+
			"<distance>40</distance>"+
			"<ammo>5</ammo>"+
			"<reqScore>47</reqScore>"+
			"<timer>true</timer>"+
			"<time>6</time>"+
			"</pistolLevel>"+
			"<pistolLevel>"+
			"<id tag=\"LevelID\">Level28</id>"+
			"<distance>60</distance>"+
			"<ammo>6</ammo>"+
			"<reqScore>57</reqScore>"+
			"<timer>true</timer>"+
			"<time>7</time>"+
			"</pistolLevel>"+
			"<pistolLevel>"+
			"<id tag=\"LevelID\">Level29</id>"+
			"<distance>50</distance>"+
			"<ammo>5</ammo>"+
			"<reqScore>47</reqScore>"+
			"<timer>true</timer>"+
			"<time>6</time>"+
			"</pistolLevel>"+
			"<pistolLevel>"+
			"<id tag=\"LevelID\">Level30</id>"+
			"<distance>100</distance>"+
			"<ammo>7</ammo>"+
			"<reqScore>65</reqScore>"+
			"<timer>true</timer>"+
			"<time>8</time>"+
			"</pistolLevel>"+
			"<pistolLevel>"+
			"<id tag=\"LevelID\">Level31</id>"+
			"<distance>5</distance>"+
			"<ammo>10</ammo>"+
			"<reqScore>64</reqScore>"+
			"<timer>false</timer>"+
			"<time>0</time>"+
			"</pistolLevel>"+
			"<pistolLevel>"+
			"<id tag=\"LevelID\">Level32</id>"+
			"<distance>10</distance>"+
			"<ammo>10</ammo>"+
			"<reqScore>75</reqScore>"+
			"<timer>false</timer>"+
			"<time>0</time>"+
			"</pistolLevel>"+
			"<pistolLevel>"+
			"<id tag=\"LevelID\">Level33</id>"+
			"<distance>20</distance>"+
			"<ammo>10</ammo>"+
			"<reqScore>80</reqScore>"+
			"<timer>false</timer>"+
			"<time>0</time>"+
			"</pistolLevel>"+
			"<pistolLevel>"+
			"<id tag=\"LevelID\">Level34</id>"+
			"<distance>40</distance>"+
			"<ammo>10</ammo>"+
			"<reqScore>75</reqScore>"+
			"<timer>false</timer>"+
			"<time>0</time>"+
			"</pistolLevel>"+
			"<pistolLevel>"+
			"<id tag=\"LevelID\">Level35</id>"+
			"<distance>50</distance>"+
			"<ammo>20</ammo>"+
			"<reqScore>172</reqScore>"+
			"<timer>false</timer>"+
			"<time>0</time>"+
			"</pistolLevel>"+
			"<pistolLevel>"+
			"<id tag=\"LevelID\">Level36</id>"+
			"<distance>60</distance>"+
			"<ammo>20</ammo>"+
			"<reqScore>173</reqScore>"+
			"<timer>false</timer>"+
			"<time>0</time>"+
			"</pistolLevel>"+
			"<pistolLevel>"+
			"<id tag=\"LevelID\">Level37</id>"+
			"<distance>70</distance>"+
			"<ammo>10</ammo>"+
			"<reqScore>86</reqScore>"+
			"<timer>false</timer>"+
			"<time>0</time>"+
			"</pistolLevel>"+
			"<pistolLevel>"+
			"<id tag=\"LevelID\">Level38</id>"+
			"<distance>80</distance>"+
			"<ammo>10</ammo>"+
			"<reqScore>85</reqScore>"+
			"<timer>false</timer>"+
			"<time>0</time>"+
			"</pistolLevel>"+
			"<pistolLevel>"+
			"<id tag=\"LevelID\">Level39</id>"+
			"<distance>90</distance>"+
			"<ammo>15</ammo>"+
			"<reqScore>125</reqScore>"+
			"<timer>false</timer>"+
			"<time>0</time>"+
			"</pistolLevel>"+
			"<pistolLevel>"+
			"<id tag=\"LevelID\">Level40</id>"+
			"<distance>100</distance>"+
			"<ammo>15</ammo>"+
			"<reqScore>125</reqScore>"+
			"<timer>false</timer>"+
			"<time>0</time>"+
			"</pistolLevel>"+
			"<pistolLevel>"+
			"<id tag=\"LevelID\">Level41</id>"+
			"<distance>5</distance>"+
			"<ammo>7</ammo>"+
			"<reqScore>60</reqScore>"+
			"<timer>true</timer>"+
			"<time>8</time>"+
			"</pistolLevel>"+
			"<pistolLevel>"+
			"<id tag=\"LevelID\">Level42</id>"+
			"<distance>10</distance>"+
			"<ammo>7</ammo>"+
			"<reqScore>62</reqScore>"+
			"<timer>true</timer>"+
			"<time>8</time>"+
			"</pistolLevel>"+
			"<pistolLevel>"+
			"<id tag=\"LevelID\">Level43</id>"+
			"<distance>20</distance>"+
			"<ammo>5</ammo>"+
			"<reqScore>45</reqScore>"+
			"<timer>true</timer>"+
			"<time>7</time>"+
			"</pistolLevel>"+
			"<pistolLevel>"+
			"<id tag=\"LevelID\">Level44</id>"+
			"<distance>40</distance>"+
			"<ammo>7</ammo>"+
			"<reqScore>62</reqScore>"+
			"<timer>true</timer>"+
			"<time>9</time>"+
			"</pistolLevel>"+
			"<pistolLevel>"+
			"<id tag=\"LevelID\">Level45</id>"+
			"<distance>50</distance>"+
			"<ammo>5</ammo>"+
			"<reqScore>46</reqScore>"+
			"<timer>true</timer>"+
			"<time>10</time>"+
			"</pistolLevel>"+
			"<pistolLevel>"+
			"<id tag=\"LevelID\">Level46</id>"+
			"<distance>60</distance>"+
			"<ammo>6</ammo>"+
			"<reqScore>50</reqScore>"+
			"<timer>true</timer>"+
			"<time>6</time>"+
			"</pistolLevel>"+
			"<pistolLevel>"+
			"<id tag=\"LevelID\">Level47</id>"+
			"<distance>70</distance>"+
			"<ammo>7</ammo>"+
			"<reqScore>60</reqScore>"+
			"<timer>true</timer>"+
			"<time>11</time>"+
			"</pistolLevel>"+
			"<pistolLevel>"+
			"<id tag=\"LevelID\">Level48</id>"+
			"<distance>80</distance>"+
			"<ammo>3</ammo>"+
			"<reqScore>24</reqScore>"+
			"<timer>true</timer>"+
			"<time>6</time>"+
			"</pistolLevel>"+
			"<pistolLevel>"+
			"<id tag=\"LevelID\">Level49</id>"+
			"<distance>90</distance>"+
			"<ammo>6</ammo>"+
			"<reqScore>54</reqScore>"+
			"<timer>true</timer>"+
			"<time>10</time>"+
			"</pistolLevel>"+
			"<pistolLevel>"+
			"<id tag=\"LevelID\">Level50</id>"+
			"<distance>100</distance>"+
			"<ammo>7</ammo>"+
			"<reqScore>60</reqScore>"+
			"<timer>true</timer>"+
			"<time>9</time>"+
			"</pistolLevel>"+

			//RIFLE LEVELS START HERE
			"<!-- RIFLE LEVELS START HERE -->"+
			"<rifleLevel>"+
			"<id tag=\"LevelID\">Level1</id>"+
			"<distance>50</distance>"+
			"<ammo>10</ammo>"+
			"<reqScore>70</reqScore>"+
			"<timer>false</timer>"+
			"<time>0</time>"+
			"</rifleLevel>"+
			"<rifleLevel>"+
			"<id tag=\"LevelID\">Level2</id>"+
			"<distance>100</distance>"+
			"<ammo>10</ammo>"+
			"<reqScore>75</reqScore>"+
			"<timer>false</timer>"+
			"<time>0</time>"+
			"</rifleLevel>"+
			"<rifleLevel>"+
			"<id tag=\"LevelID\">Level3</id>"+
			"<distance>120</distance>"+
			"<ammo>10</ammo>"+
			"<reqScore>75</reqScore>"+
			"<timer>false</timer>"+
			"<time>0</time>"+
			"</rifleLevel>"+
			"<rifleLevel>"+
			"<id tag=\"LevelID\">Level4</id>"+
			"<distance>130</distance>"+
			"<ammo>15</ammo>"+
			"<reqScore>112</reqScore>"+
			"<timer>false</timer>"+
			"<time>0</time>"+
			"</rifleLevel>"+
			"<rifleLevel>"+
			"<id tag=\"LevelID\">Level5</id>"+
			"<distance>140</distance>"+
			"<ammo>15</ammo>"+
			"<reqScore>112</reqScore>"+
			"<timer>false</timer>"+
			"<time>0</time>"+
			"</rifleLevel>"+
			"<rifleLevel>"+
			"<id tag=\"LevelID\">Level6</id>"+
			"<distance>150</distance>"+
			"<ammo>10</ammo>"+
			"<reqScore>81</reqScore>"+
			"<timer>false</timer>"+
			"<time>0</time>"+
			"</rifleLevel>"+
			"<rifleLevel>"+
			"<id tag=\"LevelID\">Level7</id>"+
			"<distance>160</distance>"+
			"<ammo>10</ammo>"+
			"<reqScore>88</reqScore>"+
			"<timer>false</timer>"+
			"<time>0</time>"+
			"</rifleLevel>"+
			"<rifleLevel>"+
			"<id tag=\"LevelID\">Level8</id>"+
			"<distance>170</distance>"+
			"<ammo>15</ammo>"+
			"<reqScore>135</reqScore>"+
			"<timer>false</timer>"+
			"<time>0</time>"+
			"</rifleLevel>"+
			"<rifleLevel>"+
			"<id tag=\"LevelID\">Level9</id>"+
			"<distance>180</distance>"+
			"<ammo>25</ammo>"+
			"<reqScore>210</reqScore>"+
			"<timer>false</timer>"+
			"<time>0</time>"+
			"</rifleLevel>"+
			"<rifleLevel>"+
			"<id tag=\"LevelID\">Level10</id>"+
			"<distance>200</distance>"+
			"<ammo>30</ammo>"+
			"<reqScore>255</reqScore>"+
			"<timer>false</timer>"+
			"<time>0</time>"+
			"</rifleLevel>"+
			"<rifleLevel>"+
			"<id tag=\"LevelID\">Level11</id>"+
			"<distance>50</distance>"+
			"<ammo>8</ammo>"+
			"<reqScore>74</reqScore>"+
			"<timer>true</timer>"+
			"<time>5</time>"+
			"</rifleLevel>"+
			"<rifleLevel>"+
			"<id tag=\"LevelID\">Level12</id>"+
			"<distance>100</distance>"+
			"<ammo>15</ammo>"+
			"<reqScore>135</reqScore>"+
			"<timer>true</timer>"+
			"<time>11</time>"+
			"</rifleLevel>"+
			"<rifleLevel>"+
			"<id tag=\"LevelID\">Level13</id>"+
			"<distance>152</distance>"+
			"<ammo>12</ammo>"+
			"<reqScore>102</reqScore>"+
			"<timer>true</timer>"+
			"<time>9</time>"+
			"</rifleLevel>"+
			"<rifleLevel>"+
			"<id tag=\"LevelID\">Level14</id>"+
			"<distance>200</distance>"+
			"<ammo>15</ammo>"+
			"<reqScore>125</reqScore>"+
			"<timer>true</timer>"+
			"<time>12</time>"+
			"</rifleLevel>"+
			"<rifleLevel>"+
			"<id tag=\"LevelID\">Level15</id>"+
			"<distance>50</distance>"+
			"<ammo>14</ammo>"+
			"<reqScore>125</reqScore>"+
			"<timer>true</timer>"+
			"<time>7</time>"+
			"</rifleLevel>"+
			"<rifleLevel>"+
			"<id tag=\"LevelID\">Level16</id>"+
			"<distance>130</distance>"+
			"<ammo>15</ammo>"+
			"<reqScore>130</reqScore>"+
			"<timer>true</timer>"+
			"<time>9</time>"+
			"</rifleLevel>"+
			"<rifleLevel>"+
			"<id tag=\"LevelID\">Level17</id>"+
			"<distance>90</distance>"+
			"<ammo>10</ammo>"+
			"<reqScore>90</reqScore>"+
			"<timer>true</timer>"+
			"<time>8</time>"+
			"</rifleLevel>"+
			"<rifleLevel>"+
			"<id tag=\"LevelID\">Level18</id>"+
			"<distance>70</distance>"+
			"<ammo>15</ammo>"+
			"<reqScore>140</reqScore>"+
			"<timer>true</timer>"+
			"<time>10</time>"+
			"</rifleLevel>"+
			"<rifleLevel>"+
			"<id tag=\"LevelID\">Level19</id>"+
			"<distance>60</distance>"+
			"<ammo>12</ammo>"+
			"<reqScore>108</reqScore>"+
			"<timer>true</timer>"+
			"<time>5</time>"+
			"</rifleLevel>"+
			"<rifleLevel>"+
			"<id tag=\"LevelID\">Level20</id>"+
			"<distance>40</distance>"+
			"<ammo>10</ammo>"+
			"<reqScore>92</reqScore>"+
			"<timer>true</timer>"+
			"<time>8</time>"+
			"</rifleLevel>"+
			"<rifleLevel>"+
			"<id tag=\"LevelID\">Level21</id>"+
			"<distance>30</distance>"+
			"<ammo>7</ammo>"+
			"<reqScore>65</reqScore>"+
			"<timer>true</timer>"+
			"<time>5</time>"+
			"</rifleLevel>"+
			"<rifleLevel>"+
			"<id tag=\"LevelID\">Level22</id>"+
			"<distance>180</distance>"+
			"<ammo>15</ammo>"+
			"<reqScore>130</reqScore>"+
			"<timer>true</timer>"+
			"<time>10</time>"+
			"</rifleLevel>"+
			"<rifleLevel>"+
			"<id tag=\"LevelID\">Level23</id>"+
			"<distance>200</distance>"+
			"<ammo>15</ammo>"+
			"<reqScore>125</reqScore>"+
			"<timer>true</timer>"+
			"<time>11</time>"+
			"</rifleLevel>"+
			"<rifleLevel>"+
			"<id tag=\"LevelID\">Level24</id>"+
			"<distance>60</distance>"+
			"<ammo>15</ammo>"+
			"<reqScore>140</reqScore>"+
			"<timer>true</timer>"+
			"<time>10</time>"+
			"</rifleLevel>"+
			"<rifleLevel>"+
			"<id tag=\"LevelID\">Level25</id>"+
			"<distance>150</distance>"+
			"<ammo>10</ammo>"+
			"<reqScore>85</reqScore>"+
			"<timer>true</timer>"+
			"<time>8</time>"+
			"</rifleLevel>"+
			"<rifleLevel>"+
			"<id tag=\"LevelID\">Level26</id>"+
			"<distance>40</distance>"+
			"<ammo>7</ammo>"+
			"<reqScore>65</reqScore>"+
			"<timer>true</timer>"+
			"<time>6</time>"+
			"</rifleLevel>"+
			"<rifleLevel>"+
			"<id tag=\"LevelID\">Level27</id>"+
			"<distance>50</distance>"+
			"<ammo>5</ammo>"+
			"<reqScore>47</reqScore>"+
			"<timer>true</timer>"+
			"<time>6</time>"+
			"</rifleLevel>"+
			"<rifleLevel>"+
			"<id tag=\"LevelID\">Level28</id>"+
			"<distance>30</distance>"+
			"<ammo>6</ammo>"+
			"<reqScore>55</reqScore>"+
			"<timer>true</timer>"+
			"<time>7</time>"+
			"</rifleLevel>"+
			"<rifleLevel>"+
			"<id tag=\"LevelID\">Level29</id>"+
			"<distance>80</distance>"+
			"<ammo>7</ammo>"+
			"<reqScore>65</reqScore>"+
			"<timer>true</timer>"+
			"<time>8</time>"+
			"</rifleLevel>"+
			"<rifleLevel>"+
			"<id tag=\"LevelID\">Level30</id>"+
			"<distance>100</distance>"+
			"<ammo>7</ammo>"+
			"<reqScore>65</reqScore>"+
			"<timer>true</timer>"+
			"<time>8</time>"+
			"</rifleLevel>"+
			"<rifleLevel>"+
			"<id tag=\"LevelID\">Level31</id>"+
			"<distance>50</distance>"+
			"<ammo>10</ammo>"+
			"<reqScore>70</reqScore>"+
			"<timer>false</timer>"+
			"<time>0</time>"+
			"</rifleLevel>"+
			"<rifleLevel>"+
			"<id tag=\"LevelID\">Level32</id>"+
			"<distance>100</distance>"+
			"<ammo>10</ammo>"+
			"<reqScore>75</reqScore>"+
			"<timer>false</timer>"+
			"<time>0</time>"+
			"</rifleLevel>"+
			"<rifleLevel>"+
			"<id tag=\"LevelID\">Level33</id>"+
			"<distance>120</distance>"+
			"<ammo>10</ammo>"+
			"<reqScore>75</reqScore>"+
			"<timer>false</timer>"+
			"<time>0</time>"+
			"</rifleLevel>"+
			"<rifleLevel>"+
			"<id tag=\"LevelID\">Level34</id>"+
			"<distance>130</distance>"+
			"<ammo>15</ammo>"+
			"<reqScore>112</reqScore>"+
			"<timer>false</timer>"+
			"<time>0</time>"+
			"</rifleLevel>"+
			"<rifleLevel>"+
			"<id tag=\"LevelID\">Level35</id>"+
			"<distance>140</distance>"+
			"<ammo>15</ammo>"+
			"<reqScore>112</reqScore>"+
			"<timer>false</timer>"+
			"<time>0</time>"+
			"</rifleLevel>"+
			"<rifleLevel>"+
			"<id tag=\"LevelID\">Level36</id>"+
			"<distance>150</distance>"+
			"<ammo>10</ammo>"+
			"<reqScore>81</reqScore>"+
			"<timer>false</timer>"+
			"<time>0</time>"+
			"</rifleLevel>"+
			"<rifleLevel>"+
			"<id tag=\"LevelID\">Level37</id>"+
			"<distance>160</distance>"+
			"<ammo>10</ammo>"+
			"<reqScore>88</reqScore>"+
			"<timer>false</timer>"+
			"<time>0</time>"+
			"</rifleLevel>"+
			"<rifleLevel>"+
			"<id tag=\"LevelID\">Level38</id>"+
			"<distance>170</distance>"+
			"<ammo>15</ammo>"+
			"<reqScore>135</reqScore>"+
			"<timer>false</timer>"+
			"<time>0</time>"+
			"</rifleLevel>"+
			"<rifleLevel>"+
			"<id tag=\"LevelID\">Level39</id>"+
			"<distance>180</distance>"+
			"<ammo>25</ammo>"+
			"<reqScore>210</reqScore>"+
			"<timer>false</timer>"+
			"<time>0</time>"+
			"</rifleLevel>"+
			"<rifleLevel>"+
			"<id tag=\"LevelID\">Level40</id>"+
			"<distance>200</distance>"+
			"<ammo>30</ammo>"+
			"<reqScore>255</reqScore>"+
			"<timer>false</timer>"+
			"<time>0</time>"+
			"</rifleLevel>"+
			"<rifleLevel>"+
			"<id tag=\"LevelID\">Level41</id>"+
			"<distance>30</distance>"+
			"<ammo>7</ammo>"+
			"<reqScore>65</reqScore>"+
			"<timer>true</timer>"+
			"<time>7</time>"+
			"</rifleLevel>"+
			"<rifleLevel>"+
			"<id tag=\"LevelID\">Level42</id>"+
			"<distance>180</distance>"+
			"<ammo>15</ammo>"+
			"<reqScore>130</reqScore>"+
			"<timer>true</timer>"+
			"<time>12</time>"+
			"</rifleLevel>"+
			"<rifleLevel>"+
			"<id tag=\"LevelID\">Level43</id>"+
			"<distance>200</distance>"+
			"<ammo>15</ammo>"+
			"<reqScore>125</reqScore>"+
			"<timer>true</timer>"+
			"<time>13</time>"+
			"</rifleLevel>"+
			"<rifleLevel>"+
			"<id tag=\"LevelID\">Level44</id>"+
			"<distance>60</distance>"+
			"<ammo>15</ammo>"+
			"<reqScore>135</reqScore>"+
			"<timer>true</timer>"+
			"<time>12</time>"+
			"</rifleLevel>"+
			"<rifleLevel>"+
			"<id tag=\"LevelID\">Level45</id>"+
			"<distance>150</distance>"+
			"<ammo>10</ammo>"+
			"<reqScore>85</reqScore>"+
			"<timer>true</timer>"+
			"<time>10</time>"+
			"</rifleLevel>"+
			"<rifleLevel>"+
			"<id tag=\"LevelID\">Level46</id>"+
			"<distance>40</distance>"+
			"<ammo>7</ammo>"+
			"<reqScore>65</reqScore>"+
			"<timer>true</timer>"+
			"<time>8</time>"+
			"</rifleLevel>"+
			"<rifleLevel>"+
			"<id tag=\"LevelID\">Level47</id>"+
			"<distance>50</distance>"+
			"<ammo>5</ammo>"+
			"<reqScore>47</reqScore>"+
			"<timer>true</timer>"+
			"<time>8</time>"+
			"</rifleLevel>"+
			"<rifleLevel>"+
			"<id tag=\"LevelID\">Level48</id>"+
			"<distance>30</distance>"+
			"<ammo>6</ammo>"+
			"<reqScore>55</reqScore>"+
			"<timer>true</timer>"+
			"<time>9</time>"+
			"</rifleLevel>"+
			"<rifleLevel>"+
			"<id tag=\"LevelID\">Level49</id>"+
			"<distance>80</distance>"+
			"<ammo>7</ammo>"+
			"<reqScore>65</reqScore>"+
			"<timer>true</timer>"+
			"<time>10</time>"+
			"</rifleLevel>"+
			"<rifleLevel>"+
			"<id tag=\"LevelID\">Level50</id>"+
			"<distance>100</distance>"+
			"<ammo>7</ammo>"+
			"<reqScore>65</reqScore>"+
			"<timer>true</timer>"+
			"<time>10</time>"+
			"</rifleLevel>"+

			//SNIPER LEVELS START HERE
			"<!-- SNIPER LEVELS START HERE -->"+
			"<sniperLevel>"+
			"<id tag=\"LevelID\">Level1</id>"+
			"<distance>100</distance>"+
			"<ammo>5</ammo>"+
			"<reqScore>30</reqScore>"+
				"<timer>false</timer>"+
				"<time>0</time>"+
			"</sniperLevel>"+
			"<sniperLevel>"+
			"<id tag=\"LevelID\">Level2</id>"+
			"<distance>200</distance>"+
			"<ammo>5</ammo>"+
			"<reqScore>35</reqScore>"+
				"<timer>false</timer>"+
				"<time>0</time>"+
			"</sniperLevel>"+
			"<sniperLevel>"+
			"<id tag=\"LevelID\">Level3</id>"+
			"<distance>300</distance>"+
			"<ammo>6</ammo>"+
			"<reqScore>45</reqScore>"+
				"<timer>false</timer>"+
				"<time>0</time>"+
			"</sniperLevel>"+
			"<sniperLevel>"+
			"<id tag=\"LevelID\">Level4</id>"+
			"<distance>400</distance>"+
			"<ammo>4</ammo>"+
			"<reqScore>34</reqScore>"+
				"<timer>false</timer>"+
				"<time>0</time>"+
			"</sniperLevel>"+
			"<sniperLevel>"+
			"<id tag=\"LevelID\">Level5</id>"+
			"<distance>500</distance>"+
			"<ammo>7</ammo>"+
			"<reqScore>60</reqScore>"+
				"<timer>false</timer>"+
				"<time>0</time>"+
			"</sniperLevel>"+
			"<sniperLevel>"+
			"<id tag=\"LevelID\">Level6</id>"+
			"<distance>600</distance>"+
			"<ammo>6</ammo>"+
			"<reqScore>51</reqScore>"+
				"<timer>false</timer>"+
				"<time>0</time>"+
			"</sniperLevel>"+
			"<sniperLevel>"+
			"<id tag=\"LevelID\">Level7</id>"+
			"<distance>700</distance>"+
			"<ammo>6</ammo>"+
			"<reqScore>51</reqScore>"+
				"<timer>false</timer>"+
				"<time>0</time>"+
			"</sniperLevel>"+
			"<sniperLevel>"+
			"<id tag=\"LevelID\">Level8</id>"+
			"<distance>800</distance>"+
			"<ammo>4</ammo>"+
			"<reqScore>33</reqScore>"+
				"<timer>false</timer>"+
				"<time>0</time>"+
			"</sniperLevel>"+
			"<sniperLevel>"+
			"<id tag=\"LevelID\">Level9</id>"+
			"<distance>900</distance>"+
			"<ammo>5</ammo>"+
			"<reqScore>40</reqScore>"+
				"<timer>false</timer>"+
				"<time>0</time>"+
			"</sniperLevel>"+
			"<sniperLevel>"+
			"<id tag=\"LevelID\">Level10</id>"+
			"<distance>1000</distance>"+
			"<ammo>5</ammo>"+
			"<reqScore>38</reqScore>"+
				"<timer>false</timer>"+
				"<time>0</time>"+
			"</sniperLevel>"+
			"<sniperLevel>"+
			"<id tag=\"LevelID\">Level11</id>"+
			"<distance>100</distance>"+
			"<ammo>5</ammo>"+
			"<reqScore>40</reqScore>"+
				"<timer>true</timer>"+
				"<time>14</time>"+
			"</sniperLevel>"+
			"<sniperLevel>"+
			"<id tag=\"LevelID\">Level12</id>"+
			"<distance>200</distance>"+
			"<ammo>5</ammo>"+
			"<reqScore>42</reqScore>"+
				"<timer>true</timer>"+
				"<time>14</time>"+
			"</sniperLevel>"+
			"<sniperLevel>"+
			"<id tag=\"LevelID\">Level13</id>"+
			"<distance>300</distance>"+
			"<ammo>7</ammo>"+
			"<reqScore>56</reqScore>"+
				"<timer>true</timer>"+
				"<time>16</time>"+
			"</sniperLevel>"+
			"<sniperLevel>"+
			"<id tag=\"LevelID\">Level14</id>"+
			"<distance>400</distance>"+
			"<ammo>5</ammo>"+
			"<reqScore>40</reqScore>"+
				"<timer>true</timer>"+
				"<time>14</time>"+
			"</sniperLevel>"+
			"<sniperLevel>"+
			"<id tag=\"LevelID\">Level15</id>"+
			"<distance>500</distance>"+
			"<ammo>8</ammo>"+
			"<reqScore>64</reqScore>"+
				"<timer>true</timer>"+
				"<time>19</time>"+
			"</sniperLevel>"+
			"<sniperLevel>"+
			"<id tag=\"LevelID\">Level16</id>"+
			"<distance>600</distance>"+
			"<ammo>10</ammo>"+
			"<reqScore>81</reqScore>"+
				"<timer>true</timer>"+
				"<time>22</time>"+
			"</sniperLevel>"+
			"<sniperLevel>"+
			"<id tag=\"LevelID\">Level17</id>"+
			"<distance>700</distance>"+
			"<ammo>5</ammo>"+
			"<reqScore>42</reqScore>"+
				"<timer>true</timer>"+
				"<time>14</time>"+
			"</sniperLevel>"+
			"<sniperLevel>"+
			"<id tag=\"LevelID\">Level18</id>"+
			"<distance>800</distance>"+
			"<ammo>6</ammo>"+
			"<reqScore>48</reqScore>"+
				"<timer>true</timer>"+
				"<time>16</time>"+
			"</sniperLevel>"+
			"<sniperLevel>"+
			"<id tag=\"LevelID\">Level19</id>"+
			"<distance>900</distance>"+
			"<ammo>5</ammo>"+
			"<reqScore>40</reqScore>"+
				"<timer>true</timer>"+
				"<time>14</time>"+
			"</sniperLevel>"+
			"<sniperLevel>"+
			"<id tag=\"LevelID\">Level20</id>"+
			"<distance>1000</distance>"+
			"<ammo>4</ammo>"+
			"<reqScore>32</reqScore>"+
				"<timer>true</timer>"+
				"<time>14</time>"+
			"</sniperLevel>"+
			"<sniperLevel>"+
			"<id tag=\"LevelID\">Level21</id>"+
			"<distance>100</distance>"+
			"<ammo>5</ammo>"+
			"<reqScore>40</reqScore>"+
				"<timer>true</timer>"+
				"<time>12</time>"+
			"</sniperLevel>"+
			"<sniperLevel>"+
			"<id tag=\"LevelID\">Level22</id>"+
			"<distance>200</distance>"+
			"<ammo>5</ammo>"+
			"<reqScore>42</reqScore>"+
				"<timer>true</timer>"+
				"<time>14</time>"+
			"</sniperLevel>"+
			"<sniperLevel>"+
			"<id tag=\"LevelID\">Level23</id>"+
			"<distance>300</distance>"+
			"<ammo>7</ammo>"+
			"<reqScore>59</reqScore>"+
				"<timer>true</timer>"+
				"<time>16</time>"+
			"</sniperLevel>"+
			"<sniperLevel>"+
			"<id tag=\"LevelID\">Level24</id>"+
			"<distance>400</distance>"+
			"<ammo>5</ammo>"+
			"<reqScore>40</reqScore>"+
				"<timer>true</timer>"+
				"<time>14</time>"+
			"</sniperLevel>"+
			"<sniperLevel>"+
			"<id tag=\"LevelID\">Level25</id>"+
			"<distance>500</distance>"+
			"<ammo>8</ammo>"+
			"<reqScore>64</reqScore>"+
				"<timer>true</timer>"+
				"<time>19</time>"+
			"</sniperLevel>"+
			"<sniperLevel>"+
			"<id tag=\"LevelID\">Level26</id>"+
			"<distance>600</distance>"+
			"<ammo>10</ammo>"+
			"<reqScore>81</reqScore>"+
				"<timer>true</timer>"+
				"<time>22</time>"+
			"</sniperLevel>"+
			"<sniperLevel>"+
			"<id tag=\"LevelID\">Level27</id>"+
			"<distance>700</distance>"+
			"<ammo>15</ammo>"+
			"<reqScore>42</reqScore>"+
				"<timer>true</timer>"+
				"<time>14</time>"+
			"</sniperLevel>"+
			"<sniperLevel>"+
			"<id tag=\"LevelID\">Level28</id>"+
			"<distance>800</distance>"+
			"<ammo>6</ammo>"+
			"<reqScore>48</reqScore>"+
				"<timer>true</timer>"+
				"<time>16</time>"+
			"</sniperLevel>"+
			"<sniperLevel>"+
			"<id tag=\"LevelID\">Level29</id>"+
			"<distance>900</distance>"+
			"<ammo>5</ammo>"+
			"<reqScore>40</reqScore>"+
				"<timer>true</timer>"+
				"<time>14</time>"+
			"</sniperLevel>"+
			"<sniperLevel>"+
			"<id tag=\"LevelID\">Level30</id>"+
			"<distance>1000</distance>"+
			"<ammo>4</ammo>"+
			"<reqScore>32</reqScore>"+
				"<timer>true</timer>"+
				"<time>14</time>"+
			"</sniperLevel>"+
			"</levels>";

	/// <summary>
	/// Runs when the object is created, before Start. It publishes the clip, decides whether the
	/// object survives scene loads, and resets PassSelection.
	/// </summary>
	public void Awake ()
	{
        // Overwrites the shared clip on every Awake, so the last instance to wake sets which sound
        // plays.
        nextButtonAudio = aclip;
		// FirstLoading is static, so this check sees the value left by earlier code or scenes, not
		// something set on this instance.
		if(!FirstLoading)
		{
			// Marks the whole GameObject, with all its components, to persist when a new scene
			// loads instead of being destroyed with the old one.
			DontDestroyOnLoad(transform.gameObject);
		}
		// Cleared on each Awake, so a value set before a scene load does not carry into the woken
		// instance's scene.
		PassSelection = false;
	}
    /// <summary>
    /// Plays the shared button clip through the AudioSource on this same GameObject. Without that
    /// component, GetComponent returns null and the call throws.
    /// </summary>
    public void PlayBackAudio()
    {
        // Assigns the clip first, because Play uses whatever clip the source holds at the moment
        // it is called.
        GetComponent<AudioSource>().clip = nextButtonAudio;
        // Play restarts the source from the beginning, so quick repeated calls cut off the
        // previous sound instead of layering it.
        GetComponent<AudioSource>().Play();
    }

	/// <summary>
	/// Parses the built-in XML string into the three level arrays, with no PlayerPrefs lookup. It
	/// allocates new arrays first, then fills pistol and rifle together in one 50-step loop and
	/// sniper in a 30-step loop. Each field comes from a fixed child position of the i-th matching
	/// element. If a value is missing or malformed, an exception stops the method partway, leaving
	/// the new arrays partly filled.
	/// </summary>
	public static void ParseLocalXML ()
	{
		// A fresh document on every call, so nothing from an earlier parse is reused.
		XmlDocument xmlFile = new XmlDocument();
		// LoadXml throws an XmlException if the string is not well-formed, before any array is
		// replaced.
		xmlFile.LoadXml(internalXML);
		Debug.Log("PARSING INTERNAL XML");
		// GetElementsByTagName collects matching elements at any depth, in document order, which
		// is the order that maps them onto array slots.
		XmlNodeList pistolTargets = xmlFile.GetElementsByTagName("pistolLevel");
		XmlNodeList rifleTargets = xmlFile.GetElementsByTagName("rifleLevel");
		XmlNodeList sniperTargets = xmlFile.GetElementsByTagName("sniperLevel");
		// The sizes are fixed here and do not depend on how many elements the document holds.
		// Extra elements are ignored, and a missing one yields a null list entry, so reading its
		// ChildNodes throws NullReferenceException.
		pistolLevels = new PrecisionLevel[50];
		rifleLevels = new PrecisionLevel[50];
		sniperLevels = new PrecisionLevel[30];
		// Bounded by pistolLevels.Length (50) but also indexes rifleTargets, so the rifle list
		// needs at least 50 entries as well.
		for (int i = 0; i < pistolLevels.Length; i++)
		{
			// Child 0 is the id element and is skipped. Children 1 to 5 are distance, ammo,
			// reqScore, timer and time. int.Parse throws FormatException on anything that is not
			// an integer.
			pistolLevels[i].targetDistance = int.Parse (pistolTargets[i].ChildNodes.Item(1).InnerText);
			pistolLevels[i].numberOfAmmo = int.Parse(pistolTargets[i].ChildNodes.Item(2).InnerText);
			pistolLevels[i].reqScore = int.Parse(pistolTargets[i].ChildNodes.Item(3).InnerText);
			// Convert.ToBoolean on a string accepts "true" or "false" in any letter case, with
			// surrounding whitespace trimmed; any other text throws FormatException.
			pistolLevels[i].useTimer = System.Convert.ToBoolean(pistolTargets[i].ChildNodes.Item(4).InnerText);
			// Entries without a timer still need a numeric time child, because this parse runs
			// whatever useTimer says; the built-in table gives them 0.
			pistolLevels[i].time = int.Parse(pistolTargets[i].ChildNodes.Item(5).InnerText);
			// Not read from the XML: every level parsed here gets a breathMultiplier of 1.
			pistolLevels[i].breathMultiplier = 1f;
									
			// Same positional layout as the pistol entries, read from the i-th rifleLevel element.
			rifleLevels[i].targetDistance = int.Parse (rifleTargets[i].ChildNodes.Item(1).InnerText);
			rifleLevels[i].numberOfAmmo = int.Parse(rifleTargets[i].ChildNodes.Item(2).InnerText);
			rifleLevels[i].reqScore = int.Parse(rifleTargets[i].ChildNodes.Item(3).InnerText);
			rifleLevels[i].useTimer = System.Convert.ToBoolean(rifleTargets[i].ChildNodes.Item(4).InnerText);
			rifleLevels[i].time = int.Parse(rifleTargets[i].ChildNodes.Item(5).InnerText);
			rifleLevels[i].breathMultiplier = 1f;
		}

		// A separate loop because the sniper array has 30 slots rather than 50.
		for (int i = 0; i < sniperLevels.Length; i++)
		{
			// Same child positions as the other weapons: 1 distance, 2 ammo, 3 reqScore, 4 timer,
			// 5 time.
			sniperLevels[i].targetDistance = int.Parse(sniperTargets[i].ChildNodes.Item(1).InnerText);
			sniperLevels[i].numberOfAmmo = int.Parse(sniperTargets[i].ChildNodes.Item(2).InnerText);
			sniperLevels[i].reqScore = int.Parse(sniperTargets[i].ChildNodes.Item(3).InnerText);
			sniperLevels[i].useTimer = System.Convert.ToBoolean(sniperTargets[i].ChildNodes.Item(4).InnerText);
			sniperLevels[i].time = int.Parse(sniperTargets[i].ChildNodes.Item(5).InnerText);
			sniperLevels[i].breathMultiplier = 1f;
		}
	}

    /// <summary>
    /// Same parsing as ParseLocalXML, except the source string is the one saved under the
    /// PlayerPrefs key "levelsxml" when it is not empty. A saved document must follow the built-in
    /// layout: at least 50 pistolLevel, 50 rifleLevel and 30 sniperLevel elements, each with its
    /// six children in the same order. A malformed saved string throws from LoadXml here, and this
    /// method does not fall back to the built-in table in that case.
    /// </summary>
    public static void ParseWebXML()
    {
        XmlDocument xmlFile = new XmlDocument();
        // With no resolver, the parser does not fetch external DTDs or entities referenced by the
        // loaded text.
        xmlFile.XmlResolver = null;
        // PlayerPrefs.GetString returns an empty string when the key was never set, so a missing
        // entry and an empty saved value both select the built-in table.
        if (PlayerPrefs.GetString("levelsxml") == string.Empty)
        {
            xmlFile.LoadXml(internalXML);
            Debug.Log("PARSING INTERNAL XML");
        }
        else
        {
            // The key is read a second time here. Only this branch uses the saved text.
            xmlFile.LoadXml(PlayerPrefs.GetString("levelsxml"));
            Debug.Log("PARSING WEB XML");
        }
        // Tag names are case-sensitive, so a saved document must use exactly pistolLevel,
        // rifleLevel and sniperLevel.
        XmlNodeList pistolTargets = xmlFile.GetElementsByTagName("pistolLevel");
        XmlNodeList rifleTargets = xmlFile.GetElementsByTagName("rifleLevel");
        XmlNodeList sniperTargets = xmlFile.GetElementsByTagName("sniperLevel");
        // Replacing the arrays before filling them means a throw in the loops leaves other code
        // looking at partly filled arrays, not the previous ones.
        pistolLevels = new PrecisionLevel[50];
        rifleLevels = new PrecisionLevel[50];
        sniperLevels = new PrecisionLevel[30];
        // One loop fills both 50-slot arrays, so a saved document with fewer than 50 of either
        // weapon's levels fails here.
        for (int i = 0; i < pistolLevels.Length; i++)
        {
            // Children are taken by index, not by name. An extra element or comment inside a level
            // shifts every later field, though whitespace is dropped by default when loading.
            pistolLevels[i].targetDistance = int.Parse(pistolTargets[i].ChildNodes.Item(1).InnerText);
            pistolLevels[i].numberOfAmmo = int.Parse(pistolTargets[i].ChildNodes.Item(2).InnerText);
            pistolLevels[i].reqScore = int.Parse(pistolTargets[i].ChildNodes.Item(3).InnerText);
            // useTimer is parsed from text such as "true" or "false" and throws FormatException on
            // other values.
            pistolLevels[i].useTimer = System.Convert.ToBoolean(pistolTargets[i].ChildNodes.Item(4).InnerText);
            pistolLevels[i].time = int.Parse(pistolTargets[i].ChildNodes.Item(5).InnerText);
            pistolLevels[i].breathMultiplier = 1f;

            // Rifle fields come from the i-th rifleLevel element using the same child positions as
            // pistol.
            rifleLevels[i].targetDistance = int.Parse(rifleTargets[i].ChildNodes.Item(1).InnerText);
            rifleLevels[i].numberOfAmmo = int.Parse(rifleTargets[i].ChildNodes.Item(2).InnerText);
            rifleLevels[i].reqScore = int.Parse(rifleTargets[i].ChildNodes.Item(3).InnerText);
            rifleLevels[i].useTimer = System.Convert.ToBoolean(rifleTargets[i].ChildNodes.Item(4).InnerText);
            rifleLevels[i].time = int.Parse(rifleTargets[i].ChildNodes.Item(5).InnerText);
            rifleLevels[i].breathMultiplier = 1f;
        }

        // Only the first 30 sniperLevel elements are read; any beyond that are ignored.
        for (int i = 0; i < sniperLevels.Length; i++)
        {
            // Fails with NullReferenceException if the saved document has fewer than 30
            // sniperLevel elements.
            sniperLevels[i].targetDistance = int.Parse(sniperTargets[i].ChildNodes.Item(1).InnerText);
            sniperLevels[i].numberOfAmmo = int.Parse(sniperTargets[i].ChildNodes.Item(2).InnerText);
            sniperLevels[i].reqScore = int.Parse(sniperTargets[i].ChildNodes.Item(3).InnerText);
            sniperLevels[i].useTimer = System.Convert.ToBoolean(sniperTargets[i].ChildNodes.Item(4).InnerText);
            sniperLevels[i].time = int.Parse(sniperTargets[i].ChildNodes.Item(5).InnerText);
            // breathMultiplier is fixed at 1 rather than read from the document, so a saved file
            // cannot change it.
            sniperLevels[i].breathMultiplier = 1f;
        }
    }

	/// <summary>
	/// Outside the editor it calls the Java method "ImaLiVideoReward" on the current Android
	/// activity, then returns the static imaRewardVideo flag. The Java call returns nothing here,
	/// so the result is whatever the flag held when this line ran. Within this class, that flag
	/// changes only in IzAS_statusRewardVideo, so an answer to this request can show up only in a
	/// later call. In the editor it just returns the current flag, false unless something has set
	/// it.
	/// </summary>
	public static bool DaLiImaVideo()
	{
		Debug.Log("DaLiImaVideo");
		// Skipped in the editor because it has no Android activity to call into.
		if(!Application.isEditor)
		{
			// The standard Unity route to the running activity: the UnityPlayer class exposes it
			// as the static field currentActivity. The using blocks release both Java references
			// when the call completes.
			using (AndroidJavaClass player = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
				using (AndroidJavaObject obj = player.GetStatic<AndroidJavaObject>("currentActivity")) {
					// Passes an empty string argument. The method must exist on the activity with
					// a matching signature, or the call fails on the device.
					obj.Call("ImaLiVideoReward", "");
				}
			}
		}
		Debug.Log("Bool promenljiva za video: " + imaRewardVideo);
		// Returns the cached flag, not a result from the Java call above.
		return imaRewardVideo;
	}
	/// <summary>
	/// Outside the editor, asks the current Android activity to run its "ShowRewardVide0" method;
	/// in the editor it does nothing. It returns at once and does not wait for the video.
	/// IzAS_OdgledaoVideo handles the follow-up when the video is reported.
	/// </summary>
	public static void PrikaziRewardVideo()
    {
		// The same editor guard as DaLiImaVideo, because the Java bridge is not available there.
		if(!Application.isEditor)
		{
			using (AndroidJavaClass player = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
				using (AndroidJavaObject obj = player.GetStatic<AndroidJavaObject>("currentActivity")) {
					// The method name is passed exactly as written; the activity must declare a
					// method with this exact name.
					obj.Call("ShowRewardVide0", "");
				}
			}
		}
	}
	/// <summary>
	/// Takes a status string and sets both the static imaRewardVideo and
	/// LevelManagerScript.Instance.hasRewardVideo to match it. It is public, takes one string and
	/// is an instance method, so it can be invoked by name on this component's GameObject.
	/// </summary>
	public void IzAS_statusRewardVideo(string ima)
	{
		Debug.Log("IZ_AS_DaLiImaVideo");
		// String.Equals is ordinal and case-sensitive, so only the exact text "ima" counts as
		// available. Any other non-null string, including an empty one, takes the else branch, and
		// a null argument throws.
		if(ima.Equals("ima"))
		{
			Debug.Log("Udje li u IZ_AS_DaLiImaVideo then grana");
			// Set before the LevelManagerScript update, so the flag is changed even if the next
			// line throws because no instance exists.
			imaRewardVideo = true;
			// Keeps the level manager's copy in step with the static flag; this needs
			// LevelManagerScript.Instance to be non-null.
			LevelManagerScript.Instance.hasRewardVideo = true;
			Debug.Log("IZ_AS_DaLiImaVideo u da grani imaVideo: " + imaRewardVideo);
		}
		else
		{
			Debug.Log("Udje li u IZ_AS_DaLiImaVideo else grana");
			// The negative branch clears both copies, so a later DaLiImaVideo returns false until
			// another "ima" status arrives.
			imaRewardVideo = false;
			LevelManagerScript.Instance.hasRewardVideo = false;
			Debug.Log("IZ_AS_DaLiImaVideo u ne grani imaVideo: " + imaRewardVideo);
		}
	}
	/// <summary>
	/// Handles the completed-video callback. The string argument is not read.
	/// </summary>
	public void IzAS_OdgledaoVideo(string ima)
	{
		// With i fixed at 1, unlockWeapon becomes true and the first branch below always runs.
		int i = 1;
		// Stores the result of the comparison, so unlockWeapon is true whenever the unlock branch
		// is taken.
		unlockWeapon = i != 0;
		if(i!=0)
		{
			// FindObjectOfType returns the first active UIScript it finds, or null if there is
			// none, in which case this throws before Unlock runs.
			FindObjectOfType<UIScript>().Unlock();
		}
		else
		{
			LevelManagerScript.Instance.afterRewardVideo.SetActive(true);
		}
		// Logged after the branch, so the message appears only if the unlock call did not throw.
		Debug.Log("IZ_AS_OdgledanVideo");
	}
}
