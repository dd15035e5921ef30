/*
 * Persists game progress, resolution, menu flags and clear state as four AES-encrypted,
 * Base64-encoded JSON files under Application.streamingAssetsPath, mirroring their fields into
 * public static variables that other scripts read and set. Each file has a save method, which
 * copies statics into a cached record and overwrites the file, and a load method, which decrypts
 * the file into statics or, when the file is missing, writes a default record first. Start runs
 * the loads in a fixed order because Load seeds a new status file from the level, money and time
 * that SettingLoad2 has just set. Load also treats a progress of zero, possibly taken from the
 * clear file, as a fresh start. Several Initflag-style booleans are one-shot switches that callers
 * set before a load to discard the cached record, and each load clears its own switch.
 */
using UnityEngine;
using System.IO;
using System.Security.Cryptography;
using System.Text;      

/// <summary>
/// Static fields hold all state so values survive scene loads; one instance is meant to persist via
/// DontDestroyOnLoad. The first instance's Start reads every file once a run, before any Update; each
/// Save writes into its static initdata record, which a Load replaces when it writes a new file.
/// </summary>
public class Status : MonoBehaviour
{
    /// <summary>
    /// Bare file names; every read and write joins them to Application.streamingAssetsPath with a
    /// slash, so status, first settings, clear and second settings data each live in their own
    /// file.
    /// </summary>
    private string DataPath1 = "TrialStatusData.json";
    private string DataPath2 = "TrialSettingData1.json";
    private string DataPath3 = "TrialClearData.json";
    private string DataPath4 = "TrialSettingData2.json";
    /// <summary>
    /// Cached records that each save method fills from the statics before serializing; a load
    /// replaces one with a fresh instance when it writes a default file or when its reset flag is
    /// set.
    /// </summary>
    private static StatusData initdata1 = new StatusData(); 
    private static SettingData1 initdata2 = new SettingData1();
    private static SettingData2 initdata4 = new SettingData2();
    private static ClearData initdata3 = new ClearData();

    public static int NowDay = 1;           //プレイヤーの戦った回数
    public static int NowHPitem = 1;         //プレイヤーのアイテム所持数
    /// <summary>
    /// Save takes day, item count, money, level and time from these Save fields, while Load writes
    /// into NowDay, NowHPitem and the SettingSaveData fields, so values must be copied across
    /// before calling Save.
    /// </summary>
    public static int SaveDay = 0;          //特殊コマンドのみに使用する
    public static int SaveHPitem = 0;
    public static int SaveMoney = 0;
    public static int SaveLevel = 0;
    public static float SaveSliderValue = 0;
    public static float SaveVolume = 0.5f;
    public static bool Menuflag = false;    //DATAからファイルを取り出したらtrue。メニューフラグ。
    public static bool Initflag = false;

    public static int Butonflag1 = 0;       //戦闘屋ボタンフラグ
    public static int Butonflag2 = 0;       //武器屋ボタンフラグ

    public static bool Clicflag = false;
    private static bool Init = true;   //ゲームのスタート

    public static int NowScene = 0;        //場面遷移
    public static int NowSetTime = 0;      //ステージ時間設定

    //------------------------------------------------------------------------

    public static int NowProgress1 = 0;

    /// <summary>
    /// Starts true, so the first Load takes only the saved time into SettingSaveData3 and leaves
    /// day, level, money, items and progress as set earlier; Load then clears it, and every later
    /// Load does the reverse.
    /// </summary>
    public static bool SliderLoadFlag = true;       //スライダーフラグ
    public static bool Startflag1 = false;      //スタート隊カウントフラグ
    /// <summary>
    /// Set only when an existing status file was read, not when Load had to create a default one.
    /// </summary>
    public static bool Loadflag = false;        //ロードしたことを確認するフラグ

    //------------------------------------------------------------------------

    public static int Nowres = 0;
    public static float NowVolume = 0.0f;
    public static bool Initflag1 = false;

    //------------------------------------------------------------------------

    public static int LoadStart = 0;
    public static bool NextStart = false;

    //------------------------------------------------------------------------

    public static bool Volumeflag = false;

    //------------------------------------------------------------------------

    public static bool FirstStartflag2 = false;
    public static bool FirstStartflag3 = false;
    public static bool Initflag2 = false;

    public static bool Startflag = false;
    public static bool saveflag = false;
    public static bool saveflag1 = false;
    public static bool saveflag2 = false;
    public static bool firstLoad = false;
    public static bool Viewflag1 = false;
    public static bool Viewflag2 = false;
    public static bool Volume0 = false;      //ボリューム保存用フラグ

    //------------------------------------------------------------------------

    public static bool Initflag3 = false;

    public static bool clearflag1 = false;
    public static bool clearflag2 = false;
    public static bool clearflag3 = false;

    //------------------------------------------------------------------------
    public static bool Viewflag = false;
    public static bool Resetflag = false;

    //------------------------------------------------------------------------

    public static int SettingSaveData1 = 0;
    /// <summary>
    /// With SettingSaveData1, these carry level, money and time: SettingLoad2 fills the first two,
    /// the first Load fills the third, and Load copies all three into a new status file.
    /// </summary>
    public static int SettingSaveData2 = 0;
    public static float SettingSaveData3 = 0.0f;

    private void Start()
    {
        // The order matters: SettingLoad2 sets level, money and Startflag before Load reads them,
        // and ClearLoad sets NowProgress1 before the first Load, which leaves progress untouched
        // and tests it for zero.
        if (Init)
        {
            SettingLoad1();
            SettingLoad2();
            ClearLoad();
            Load();
        }
    }


    private void Update()
    {
        if (Init)
        {
            // Deferring this to the first Update means clearing Init here also stops any instance
            // created in a later scene from loading again or persisting itself.
            DontDestroyOnLoad(this);
            //初期化
            Init = false;
        }
    }

    /// <summary>
    /// Only rewrites statics in memory; nothing reaches disk until a save method runs. Level 1 and
    /// money 5000 match the defaults SettingLoad2 writes for a missing file. Unity's editor also
    /// calls a MonoBehaviour method named Reset when the component is added or reset in the
    /// Inspector.
    /// </summary>
    public void Reset()
    {
        //全てのデータを初期化する
        NowProgress1 = 0;
        NowDay = 1;
        SaveDay = 0;
        SaveLevel = 0;
        SaveMoney = 0;
        SaveHPitem = 0;
        SaveSliderValue = 0;
        Butonflag1 = 0;
        Butonflag2 = 0;
        saveflag1 = false;
        saveflag2 = false;
        Viewflag1 = false;
        Viewflag2 = false;
        SettingSaveData1 = 1;
        SettingSaveData2 = 5000;
        SettingSaveData3 = 0.0f;
    }

    // AES暗号化
    private string Clipher(string Data)
    {
        // AES-256 in CBC mode with PKCS7 padding; the IV and key are the UTF-8 bytes of the two
        // constants, which must come to exactly 16 and 32 bytes, or assigning them throws.
        RijndaelManaged c = new RijndaelManaged();
        c.BlockSize = 128;
        c.KeySize = 256;
        c.Mode = CipherMode.CBC;//暗号化モードCBC指定
        c.Padding = PaddingMode.PKCS7;
        c.IV = Encoding.UTF8.GetBytes(AES_16_256);
        c.Key = Encoding.UTF8.GetBytes(AES_32_256);
        ICryptoTransform crypt = c.CreateEncryptor(c.Key, c.IV);

        //暗号化されたデータを書き出し用バイト型配列
        byte[] dst;
        //書き込むためのストリーム
        using (MemoryStream ms = new MemoryStream())
        {
            //閉じないといけないストリーム
            using (CryptoStream cs = new CryptoStream(ms, crypt, CryptoStreamMode.Write))
            {
                // Disposing the writer closes the CryptoStream, which flushes the final padded
                // block into the MemoryStream; ToArray is taken only after that and still works on
                // the closed stream.
                using (StreamWriter sw = new StreamWriter(cs))
                {
                    sw.Write(Data);
                }
                dst = ms.ToArray();
            }
        }

        // Base64 keeps the ciphertext as text for StreamWriter. Example: 40 bytes of JSON pad to
        // 48 bytes of ciphertext, which become 64 Base64 characters.
        return System.Convert.ToBase64String(dst);
    }
   

    // 復号化
    private string ReClipher(string Data) 
    {
        // Must mirror Clipher exactly; a different mode, padding, IV or key typically makes the
        // final block fail its padding check and throw CryptographicException.
        RijndaelManaged c = new RijndaelManaged();
        c.BlockSize = 128;
        c.KeySize = 256;
        c.Mode = CipherMode.CBC;//暗号化モードCBC指定
        c.Padding = PaddingMode.PKCS7;
        c.IV = Encoding.UTF8.GetBytes(AES_16_256);
        c.Key = Encoding.UTF8.GetBytes(AES_32_256);
        ICryptoTransform crypt = c.CreateDecryptor(c.Key, c.IV);

        string src = string.Empty;
        //文字列を読み込むストリーム
        using (MemoryStream ms = new MemoryStream(
        System.Convert.FromBase64String(Data)))
        //閉じないといけないストリーム
        using (CryptoStream cs = new CryptoStream(ms, crypt, CryptoStreamMode.Read))
        using (StreamReader sr = new StreamReader(cs))
        {
            // Only the first line is returned; JsonUtility.ToJson without pretty printing emits
            // one line, so that is the whole record. Text that is not valid Base64 throws
            // FormatException before decryption begins.
            src = sr.ReadLine();
        }

        return src;
    }

    /// <summary>
    /// Both cipher methods read these, so changing either leaves every file already written
    /// undecryptable and each load would fail on it.
    /// </summary>
    private const string AES_16_256 = "PLACEHOLDER_IV16";
    private const string AES_32_256 = "PLACEHOLDER_AES_KEY_32_BYTES_000";

    /// <summary>
    /// Overwrites every field of the cached status record from the Save statics, so earlier
    /// contents of initdata1 do not reach the file.
    /// </summary>
    public void Save()
    {
        initdata1.Day = SaveDay;
        initdata1.Level = SaveLevel;       
        initdata1.Money = SaveMoney;        
        initdata1.HPitem = SaveHPitem;
        initdata1.Time = SaveSliderValue;

        // Example: a new game has Startflag true, so the record gets progress 1, NowProgress1
        // becomes 1 and the flag clears; each later Save stores NowProgress1 as it stands.
        if (Startflag)
        {
            //一番初めの時
            NowProgress1 = 1;
            initdata1.Progress = 1;
            Startflag = false;
        }else{
            initdata1.Progress = NowProgress1;
        }

        string strJson = JsonUtility.ToJson(initdata1);
        string Clipher1 =  Clipher(strJson);
        // The false argument truncates any existing file, so each save fully replaces the previous
        // encrypted record.
        StreamWriter sw = new StreamWriter(Application.streamingAssetsPath + "/" + DataPath1, false);
        sw.Write(Clipher1);
        sw.Flush();
        sw.Close();
    }

    /// <summary>
    /// Reads the status file into statics, or creates it from current values when absent;
    /// Startflag, Startflag1, Initflag and SliderLoadFlag steer which values move.
    /// </summary>
    public void Load()
    {
        string strSave;
        //もし,ファイルがなかったら
        if (!File.Exists(Application.streamingAssetsPath + "/" + DataPath1))
        {
            // Example on a first run with no files: after SettingLoad2, this writes day 1, level
            // 1, money 5000, items 1, time 0 and progress 0, and sets Startflag so the next Save
            // records progress 1.
            initdata1 = new StatusData();
            initdata1.Day = NowDay;
            initdata1.Level = SettingSaveData1;
            initdata1.Money = SettingSaveData2;
            initdata1.HPitem = NowHPitem;
            initdata1.Time = SettingSaveData3;
            initdata1.Progress = 0;
            NowProgress1 = 0;
            Startflag = true;
            string strJson = JsonUtility.ToJson(initdata1);
            string Clipher1 =  Clipher(strJson);
            StreamWriter sw = new StreamWriter(Application.streamingAssetsPath + "/" + DataPath1, false);
            sw.Write(Clipher1);
            sw.Flush();
            sw.Close();
        }else
        {
            using StreamReader sr = new StreamReader(Application.streamingAssetsPath + "/" + DataPath1);
            strSave = sr.ReadToEnd();
            StatusData saveData = JsonUtility.FromJson<StatusData>(ReClipher(strSave));
            
            
            // Discards the cached record and sets LoadStart, but the values read from the file
            // still flow into the statics below.
            if (Initflag)
            {
                initdata1 = new StatusData();
                LoadStart = 1;
                Initflag = false;
            }

            if(!SliderLoadFlag){
                NowDay = saveData.Day;
                SettingSaveData1 = saveData.Level;             
                SettingSaveData2 = saveData.Money;            
                NowHPitem = saveData.HPitem;
                NowProgress1 = saveData.Progress;                     
            }


            if(SliderLoadFlag){
                SettingSaveData3 = saveData.Time;
                SliderLoadFlag = false;
            }
            
            

            // Starts a new run in memory: the cached record gets day 1, time 0 and progress 0
            // while keeping current level, money and item count; nothing is written to disk here.
            if (Startflag1)
            {
                initdata1 = new StatusData();
                NowProgress1 = 0;
                NowDay = 1;
                SettingSaveData3 = 0.0f;
                NowProgress1 = 0;
                initdata1.Day = NowDay;
                initdata1.Level = SettingSaveData1;
                initdata1.Money = SettingSaveData2;
                initdata1.HPitem = NowHPitem;
                initdata1.Time = SettingSaveData3;
                initdata1.Progress = 0;
                Startflag1 = false;
            }

            // Zero can come from the file, from ClearLoad on the first Load, or from the
            // Startflag1 block, and in each case the next Save writes progress 1.
            if(NowProgress1 == 0)
            {
                Startflag = true;
            }
        
        
            Loadflag = true;
            sr.Close();
        }

        
    }

    /// <summary>
    /// Only the resolution index is assigned before writing the settings file.
    /// </summary>
    public void SettingSave1()
    {
        initdata2.Resolution = Nowres;
        
        string strJson = JsonUtility.ToJson(initdata2);
        string Clipher1 =  Clipher(strJson);
        StreamWriter sw = new StreamWriter(Application.streamingAssetsPath + "/" + DataPath2, false);
        sw.Write(Clipher1);
        sw.Flush();
        sw.Close();
    }

    public void SettingLoad1()
    {
        string strSave;
        //もし,ファイルがなかったら
        if (!File.Exists(Application.streamingAssetsPath + "/" + DataPath2))
        {
            // Default resolution index 0; SaveVolume is reset in memory but not stored in this
            // record.
            initdata2 = new SettingData1();
            initdata2.Resolution = 0;
            SaveVolume = 0.5f;

            string strJson = JsonUtility.ToJson(initdata2);
            string Clipher1 =  Clipher(strJson);
            StreamWriter sw = new StreamWriter(Application.streamingAssetsPath + "/" + DataPath2, false);
            sw.Write(Clipher1);
            sw.Flush();
            sw.Close();
        }else
        {
            using StreamReader sr = new StreamReader(Application.streamingAssetsPath + "/" + DataPath2);
            strSave = sr.ReadToEnd();
            SettingData1 saveData = JsonUtility.FromJson<SettingData1>(ReClipher(strSave));

            // With Initflag1 set, the resolution already in memory is kept instead of the saved
            // one, the record is replaced and SaveVolume returns to 0.5; the flag is cleared for
            // later loads.
            if (!Initflag1)
            {
                Nowres = saveData.Resolution;
            }
           

            if (Initflag1)
            {
                initdata2 = new SettingData1();
                SaveVolume = 0.5f;
                Initflag1 = false;
            }
            sr.Close();
        }

        
    }


    /// <summary>
    /// Stores the menu flags together with level and money from the SettingSaveData fields, so
    /// SettingLoad2 can restore them before Load needs them.
    /// </summary>
    public void SettingSave2()
    {
        initdata4.FirstStart = Startflag;
        initdata4.Saveflag = saveflag;
        initdata4.Saveflag1 = saveflag1;
        initdata4.Saveflag2 = saveflag2;
        initdata4.FirstLoad = firstLoad;
        initdata4.Previewflag1 = Viewflag1;
        initdata4.Previewflag2 = Viewflag2;
        initdata4.Volume0 = Volume0;
     
        initdata4.Level = SettingSaveData1;             
        initdata4.Money = SettingSaveData2;    

        string strJson = JsonUtility.ToJson(initdata4);
        string Clipher1 =  Clipher(strJson);
        StreamWriter sw = new StreamWriter(Application.streamingAssetsPath + "/" + DataPath4, false);
        sw.Write(Clipher1);
        sw.Flush();
        sw.Close();
    }

    public void SettingLoad2()
    {
        string strSave;
        //もし,ファイルがなかったら
        if (!File.Exists(Application.streamingAssetsPath + "/" + DataPath4))
        {
            // Defaults of level 1 and money 5000, copied into the statics as well so the following
            // Load seeds the status file with them.
            initdata4 = new SettingData2();
            initdata4.FirstStart = false;
            initdata4.Saveflag = false;
            initdata4.Saveflag1 = false;
            initdata4.Saveflag2 = false;
            initdata4.FirstLoad = false;
            initdata4.Previewflag1 = false;
            initdata4.Previewflag2 = false;
         
            initdata4.Level = 1;             
            initdata4.Money = 5000;

            SettingSaveData1 = 1;
            SettingSaveData2 = 5000;
            SettingSaveData3 = 0.0f;

            string strJson = JsonUtility.ToJson(initdata4);
            string Clipher1 =  Clipher(strJson);
            StreamWriter sw = new StreamWriter(Application.streamingAssetsPath + "/" + DataPath4, false);
            sw.Write(Clipher1);
            sw.Flush();
            sw.Close();
        }else
        {
            using StreamReader sr = new StreamReader(Application.streamingAssetsPath + "/" + DataPath4);
            strSave = sr.ReadToEnd();
            SettingData2 saveData = JsonUtility.FromJson<SettingData2>(ReClipher(strSave));

            // Initflag2 skips restoring the flags, level and money, leaving the in-memory values,
            // and replaces the cached record; it is cleared afterwards.
            if (!Initflag2)
            {
                Startflag = saveData.FirstStart;
                saveflag = saveData.Saveflag;
                saveflag1 = saveData.Saveflag1;
                saveflag2 = saveData.Saveflag2;
                firstLoad = saveData.FirstLoad;
                Viewflag1 = saveData.Previewflag1;
                Viewflag2 = saveData.Previewflag2;
                SettingSaveData1 = saveData.Level;
                SettingSaveData2 = saveData.Money;
            }
          
            if (Initflag2)
            {
                initdata4 = new SettingData2();
                Initflag2 = false;
            }

            sr.Close();

            // Runs after the file was read: example, a file holding level 7 and money 9000 first
            // sets those statics, then this block resets them to 1 and 5000, clears both preview
            // flags and rewrites the file with defaults.
            if (FirstStartflag2)
            {
                initdata4 = new SettingData2();
                initdata4.FirstStart = false;
                initdata4.Saveflag = false;
                initdata4.Saveflag1 = false;
                initdata4.Saveflag2 = false;
                initdata4.FirstLoad = false;
                initdata4.Previewflag1 = false;
                initdata4.Previewflag2 = false;
                initdata4.Volume0 = false;
             
                initdata4.Level = 1;             
                initdata4.Money = 5000;

                Viewflag1 = false;
                Viewflag2 = false;

                SettingSaveData1 = 1;
                SettingSaveData2 = 5000;
                SettingSaveData3 = 0.0f;

                string strJson = JsonUtility.ToJson(initdata4);
                string Clipher1 =  Clipher(strJson);
                StreamWriter sw = new StreamWriter(Application.streamingAssetsPath + "/" + DataPath4, false);
                sw.Write(Clipher1);
                sw.Flush();
                sw.Close();

                FirstStartflag2 = false;
            }

        }
    }


    /// <summary>
    /// NowProgress1 is stored in the record's FirstStart field, which ClearLoad reads back into
    /// NowProgress1.
    /// </summary>
    public void ClearSave()
    {
        initdata3.Clearflag1 = clearflag1;
        initdata3.Clearflag2 = clearflag2;
        initdata3.Clearflag3 = clearflag3;
        initdata3.FirstStart = NowProgress1;
        
        string strJson = JsonUtility.ToJson(initdata3);
        string Clipher1 =  Clipher(strJson);
        StreamWriter sw = new StreamWriter(Application.streamingAssetsPath + "/" + DataPath3, false);
        sw.Write(Clipher1);
        sw.Flush();
        sw.Close();
    }

    public void ClearLoad()
    {
        string strSave;
        //もし,ファイルがなかったら
        if (!File.Exists(Application.streamingAssetsPath + "/" + DataPath3))
        {
            // A missing clear file means no stage cleared and progress 0, which makes the first
            // Load mark a fresh start.
            initdata3 = new ClearData();
            initdata3.Clearflag1 = false;
            initdata3.Clearflag2 = false;
            initdata3.Clearflag3 = false;
            initdata3.FirstStart = 0;

            string strJson = JsonUtility.ToJson(initdata3);
            string Clipher1 =  Clipher(strJson);
            StreamWriter sw = new StreamWriter(Application.streamingAssetsPath + "/" + DataPath3, false);
            sw.Write(Clipher1);
            sw.Flush();
            sw.Close();
        }else
        {
            using StreamReader sr = new StreamReader(Application.streamingAssetsPath + "/" + DataPath3);
            strSave = sr.ReadToEnd();
            ClearData saveData = JsonUtility.FromJson<ClearData>(ReClipher(strSave));

            // Initflag3 keeps the clear flags and progress already in memory instead of the saved
            // ones, replaces the cached record and clears itself.
            if (!Initflag3)
            {
                clearflag1 = saveData.Clearflag1;
                clearflag2 = saveData.Clearflag2;
                clearflag3 = saveData.Clearflag3;
                NowProgress1 = saveData.FirstStart;
            }
          
            if (Initflag3)
            {
                initdata3 = new ClearData();
                Initflag3 = false;
            }

            sr.Close();
        }
    }

   
}
