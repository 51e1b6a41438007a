using UnityEngine;
using System;
using System.IO;

/// <summary>
/// Records the mixed audio output into Record&lt;N&gt;.wav. 44 zero bytes are reserved first and
/// are overwritten with the RIFF header when recording ends.
/// </summary>
public class Core_RecToWAW : Core {

    // Префаб панели файла записи
    public GameObject PathWidget;
    // Префаб строки с путем к файлу
    public GameObject PrefabPathVisual;

    // Каналов в моно/стерео
    private int channel = 0;
    // Частота дискретизации
    private int pintOutputRate;
    // Размер буфера
    private int BufferSize;
    // Количество буферов
    private int BufferNum;
    // Номер файла записи
    private int NofRec;
    // Уровень (громкость) каждой пробы (sample) на каждом канале записи в каждый момент времени t.
    private float TotalVol = 0;
    // Множитель громкости
    public float V_mnog = 1f;
    // Длина файла записи
    public float Max_time_length = 180f;

    // Путь к папке с файлом записи
    private string filePath;
    // Название файла
    private string fileName;
    // Зарезервированное для header место
    private int headerSize;
    // Разрешение на запись звука
    private bool recOutput;
    // Поток на запись
    private FileStream fileStream;
    // Keeps the audio thread's writes apart from the main thread's header and Close.
    private readonly object streamLock = new object();

    // Данные для визуализатора спектра
    private float V_vis_time_start;
    private float V_vis_time_m;
    private float V_vis_time_s;

    private float[] spectrum = new float[2048];

    // Таймер записи
    private float V_timer;
    private float V_timer_max = 180f;
    private float V_time;

    void Awake() {
        _init(buttons, functions);
        pintOutputRate = 44100;
        headerSize = 44;  // размер заголовка

        // The file counter survives restarts, so with NofRec 3 the next file is Record3.wav.
        NofRec = PlayerPrefs.GetInt("NofRec", 0);
        fileName = "Record" + NofRec + ".wav";

        filePath = Application.persistentDataPath;

        // The header takes its sample rate from pintOutputRate, so the output rate is forced to
        // the same value.
        AudioSettings.outputSampleRate = pintOutputRate;

        // DeleteEmpty acts only while recOutput is true, so StartRec must run first. The file is
        // opened, closed and deleted.
        if (Application.platform == RuntimePlatform.IPhonePlayer) return;
        StartRec();
        DeleteEmpty();
    }

    // Use this for initialization
    void Start() {
        AudioSettings.GetDSPBufferSize(out BufferSize, out BufferNum);
    }

    public override void _Start(GameObject obj) {
        switch (GetFunc(obj)){
            case "":
              break;
        }
    } 


    // Обработчик событий нажатия на кнопки
    public override void _OnClick(GameObject obj) {
        switch (GetFunc(obj)) {
            case "start":
                SetSprite(obj, "rec_on");
                StartRec();
                SetFunc(obj, "save");
                break;
            case "stop":
                StopRecAndDelete();
                // The check keeps index 0 from failing when no button is in the "save" state.
                if (GetObjByFunc("save").Count > 0) {
                    SetSprite(GetObjByFunc("save")[0].GO, "b_round_rec0");
                    SetFunc(GetObjByFunc("save")[0].GO, "start");
                }
                break;
            case "save":
                SetSprite(obj, "rec_off");
                SaveRec();
                SetFunc(obj, "start");
                break;
        }
    }

    public void StartRec() {
        // Keeps a second stream from being opened over one still being written.
        if (!recOutput) {
            V_vis_time_start = Time.time;
            StartWriting(filePath + "/" + fileName);
            // Set only after the placeholder header exists, so audio data always starts at byte
            // 44.
            recOutput = !recOutput;
            V_timer = V_timer_max;
            V_time = Time.time;
        }
    }

    public void StopRecAndDelete() {
        SaveRec();
    }

    // Удалить пустой файл
    public void DeleteEmpty() {
        if (recOutput){
            lock (streamLock) {
                WriteHeader();
                recOutput = !recOutput;
            }
            if (File.Exists(filePath + "/" + fileName))
                File.Delete(filePath + "/" + fileName);
        }
    }

    public void SaveRec() {
        // WriteHeader closes the stream. The counter then advances so the next recording gets a
        // new file name.
        if (recOutput) {
            lock (streamLock) {
                WriteHeader();
                recOutput = !recOutput;
            }

            //Инкремент номера файла для новой записи и сохранение
            NofRec++;
            PlayerPrefs.SetInt("NofRec", NofRec);
            NofRec = PlayerPrefs.GetInt("NofRec", 0);
            
            string savedName = fileName;
            fileName = "Record" + NofRec + ".wav";

            //Отрисовка панели файла записи
            GameObject PathLabel = Instantiate(PrefabPathVisual) as GameObject;
            PathLabel.gameObject.transform.parent = PathWidget.transform;
            PathLabel.transform.localScale = new Vector3(1f, 1f, 1f);
            PathLabel.transform.position = PathWidget.transform.position;
            //Определение размеров
            PathLabel.GetComponent<UISprite>().width = PathWidget.GetComponent<UIWidget>().width;
            PathLabel.GetComponent<UISprite>().height = PathWidget.GetComponent<UIWidget>().height;
            //Отрисовка лейбла с путем к файлу
            PathLabel.transform.FindChild("Label").GetComponent<UILabel>().text = filePath + "/" + savedName;
            // Expects a button still tagged "save". The click handler switches it to "start" only
            // after SaveRec returns.
            PathLabel.GetComponent<destroyPathVisual>().SaveRec = GetObjByFunc("save")[0].GO;
            PathLabel.GetComponent<destroyPathVisual>().Associate(PathLabel.GetComponent<destroyPathVisual>().SaveRec, "SaveRec");
        }
    }

    // Создание файла записи и резервирование места под header
    void StartWriting(string name) {
        // FileMode.Create truncates an existing file with the same name.
        fileStream = new FileStream(name, FileMode.Create);
        byte emptyByte = new byte();
        for (int i = 0; i < headerSize; i++) //резервируем байты в начале под header
        {
            fileStream.WriteByte(emptyByte);
        }
    }

    // Обработчик системных событий при обработке звуковых сэмплов
    void OnAudioFilterRead(float[] data, int channels) {
        // Only the copy is scaled, so V_mnog changes the recorded level and leaves playback as is.
        float[] original = new float[data.Length];
        for (int i = 0; i < data.Length; i++) {
            original[i] = data[i] * V_mnog;
        }
        // Runs on the audio thread. Samples arrive interleaved by channel and are written in that
        // order.
        lock (streamLock) {
            if (recOutput) {
                ConvertAndWrite(original);
            }
        }
    }

    // Преобразование к Int16, который далее отправляем на запись
    void ConvertAndWrite(float[] dataSource) {
        Int16[] intData = new Int16[dataSource.Length];
        //converting in 2 float[] steps to Int16[], //then Int16[] to Byte[]

        Byte[] bytesData = new Byte[dataSource.Length * 2];

        //bytesData array is twice the size of dataSource, Int16 takes 2 bytes

        int rescaleFactor = 32767; //to convert float to Int16

        for (int i = 0; i < dataSource.Length; i++) {
            // Samples beyond -1..1 are clipped. 0.5 becomes 16383 because the cast truncates, and -1
            // becomes -32767.
            intData[i] = (short)(Mathf.Clamp(dataSource[i], -1f, 1f) * rescaleFactor);
            Byte[] byteArr = new Byte[2];
            // BitConverter follows the device byte order, while WAV stores little-endian values.
            byteArr = System.BitConverter.GetBytes(intData[i]);
            byteArr.CopyTo(bytesData, i * 2);
        }

        fileStream.Write(bytesData, 0, bytesData.Length);
    }

    // заполнение и запись заголовка RIFF, 44 байта которого содержат метаинформацию
    // настройки выходного файла
    void WriteHeader() {
        // Overwrites the reserved 44 bytes, so the file length does not change.
        fileStream.Seek(0, SeekOrigin.Begin);

        Byte[] riff = System.Text.Encoding.UTF8.GetBytes("RIFF");
        fileStream.Write(riff, 0, 4);

        // The RIFF size excludes the "RIFF" tag and this field, so a 1,000,044-byte file gives
        // 1,000,036. Only the first 4 of the long's 8 bytes are written.
        Byte[] chunkSize = BitConverter.GetBytes(fileStream.Length - 8);
        fileStream.Write(chunkSize, 0, 4);

        Byte[] wave = System.Text.Encoding.UTF8.GetBytes("WAVE");
        fileStream.Write(wave, 0, 4);

        Byte[] fmt = System.Text.Encoding.UTF8.GetBytes("fmt ");
        fileStream.Write(fmt, 0, 4);

        Byte[] subChunk1 = BitConverter.GetBytes(16);
        fileStream.Write(subChunk1, 0, 4);

        UInt16 two = 2;
        UInt16 one = 1;

        Byte[] audioFormat = BitConverter.GetBytes(one);
        fileStream.Write(audioFormat, 0, 2);
        Byte[] numChannels = BitConverter.GetBytes(two);
        fileStream.Write(numChannels, 0, 2);

        Byte[] sampleRate = BitConverter.GetBytes(pintOutputRate);
        fileStream.Write(sampleRate, 0, 4);

        // 44100 * 2 bytes * 2 channels = 176400 bytes per second.
        Byte[] byteRate = BitConverter.GetBytes(pintOutputRate * 4);
        // sampleRate * bytesPerSample*number of channels, here 44100*2 bytes/sample*2 channels
        fileStream.Write(byteRate, 0, 4);

        // Bytes per frame: 2 channels * 2 bytes.
        UInt16 blockAlign = 4;
        fileStream.Write(BitConverter.GetBytes(blockAlign), 0, 2);

        UInt16 bps = 16;
        Byte[] bitsPerSample = BitConverter.GetBytes(bps);
        fileStream.Write(bitsPerSample, 0, 2);

        Byte[] datastring = System.Text.Encoding.UTF8.GetBytes("data");
        fileStream.Write(datastring, 0, 4);

        // The data size is everything after the 44-byte header.
        Byte[] subChunk2 = BitConverter.GetBytes(fileStream.Length - headerSize);
        fileStream.Write(subChunk2, 0, 4);

        // The stream ends here, and StartWriting opens a new one for the next recording.
        fileStream.Close();
    }

    void Update() {
        if (recOutput) {
            float V_vis_time = Time.time - V_vis_time_start;
            // Stops by itself after Max_time_length seconds of Time.time, which follows
            // Time.timeScale.
            if (V_vis_time > Max_time_length) {
                SaveRec();
            } else {
                // 125 s gives 2 min and 5 s.
                int V_vis_time_m = (int)V_vis_time / 60;
                int V_vis_time_s = (int)V_vis_time - V_vis_time_m * 60;
            }
        }
    }

    // Замена спрайта кнопки, если он есть в атласе
    void SetSprite(GameObject obj, string SpriteName) {
        // The sprite is left unchanged when the atlas is missing or lacks SpriteName.
        if (obj.transform.FindChild("Background").GetComponent<UISprite>().atlas == null || obj.transform.FindChild("Background").GetComponent<UISprite>().atlas.GetSprite(SpriteName) == null) { return; }
        obj.transform.FindChild("Background").GetComponent<UISprite>().spriteName = SpriteName;
    }

    // Путь к папке на уровень выше
    string UpFolder(string str_input) {
        string str_output = string.Empty;
        var buffer = string.Empty;
        var separatorsToFind = 1;
        for (int i = 0; i < str_input.Length - 1; i++) {
            buffer += str_input[i];
            if (str_input[i] == '/' || str_input[i] == '\\') {
                separatorsToFind--;
                str_output += buffer;
                buffer = string.Empty;
            }
        }
        return separatorsToFind > 0 ? str_input : str_output;
    }
}
