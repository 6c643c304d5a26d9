/*
 * Keeps a small score table in a lazily created singleton that is saved to an XML file under the
 * app's persistent data path. On first access, getInstance creates the XML folder if it is absent,
 * seeds m_ShowNum placeholder rows and writes them. It then loads the file into m_RankDataDic,
 * keyed by rank. SetRankData finds the first stored row whose score the new score meets or beats
 * and replaces that row. UpdateXML copies the dictionary into m_RankDataList and rewrites the
 * whole file from that list, so the list only feeds writing and all reads go through the
 * dictionary.
 */
using UnityEngine;

using System.IO;
using System.Collections.Generic;

using System.Text;

using System.Xml;

public class XMLScript
{
    private const string XMLName = "TopScore.xml";
    /// <summary>
    /// Set once per instance from the persistent data path and ending in a slash, so file names are
    /// appended directly.
    /// </summary>
    private string m_Path = Application.persistentDataPath + "/XML/";

    private List<RankData> m_RankDataList = new List<RankData>();
    /// <summary>
    /// Filled by LoadXMLWithName and updated in place by UpdateXML; the key is the row's rank, so
    /// each rank holds exactly one row.
    /// </summary>
    public Dictionary<int, RankData> m_RankDataDic = new Dictionary<int, RankData>();

    /// <summary>
    /// Number of placeholder rows seeded when the folder is first created; with 1, the table holds
    /// a single rank.
    /// </summary>
    public int m_ShowNum = 1;

	public XMLScript()
	{
    }

	private static XMLScript m_instance = null;

    public static XMLScript getInstance()
	{
	    if (m_instance == null)
	    {
			m_instance = new XMLScript();
			// Seeding and writing happen only when the folder is new; an existing folder goes
			// straight to loading.
			if (Directory.Exists(Application.persistentDataPath + "/XML") == false)
			{
				//如果不存在就创建目录
				Directory.CreateDirectory(Application.persistentDataPath + "/XML");
				m_instance.InitRankData();
				m_instance.CreateXML();
			}
			m_instance.LoadXML();
		}
	    return m_instance;
	}

    #region XML Function
    public void CreateXML()
    {
        CreateXMLWithName(XMLName);
    }

    public void LoadXML()
    {
        LoadXMLWithName(XMLName);
    }

    private void CreateXMLWithName(string _name)
    {
        XmlWriterSettings settings = new XmlWriterSettings();
        // Entitize writes newline characters inside attribute values as character references, so a
        // name containing line breaks keeps them on reload.
        settings.NewLineHandling = NewLineHandling.Entitize;
        settings.Encoding = Encoding.UTF8;
        settings.Indent = true;
        XmlWriter writer = XmlWriter.Create(m_Path + _name, settings);
        writer.WriteStartElement("items");
        foreach (RankData rankData in m_RankDataList)
        {
                writer.WriteStartElement("gameplayer");
                writer.WriteAttributeString("rankv", rankData.m_RankV.ToString());
                writer.WriteAttributeString("namev", rankData.m_NameV);
                writer.WriteAttributeString("scorev", rankData.m_ScoreV.ToString());
                writer.WriteAttributeString("ptype", rankData.m_UserPType.ToString());
                writer.WriteAttributeString("control", rankData.m_UserControl.ToString());
                writer.WriteAttributeString("audiov", rankData.m_UserAudioV.ToString());
                writer.WriteEndElement();
            
        }
        writer.WriteEndElement();
        writer.Close();
    }


    private void LoadXMLWithName(string _name)
    {
        // Cleared first because Add below throws on a key that is already present; a file that
        // repeats a rankv value throws the same way.
        m_RankDataDic.Clear();

        //载入指定XML文件
        XmlDocument doc = new XmlDocument();
        // A null resolver keeps the document from fetching any external resources while it loads.
        doc.XmlResolver = null;
        doc.Load(m_Path + _name);

        //获取根节点
        XmlNode rootNode = doc.DocumentElement;

        //遍历所有子节点
        foreach (XmlNode node in rootNode.ChildNodes)
        {
            int rank = int.Parse(node.Attributes.GetNamedItem("rankv").Value);
            int score = int.Parse(node.Attributes.GetNamedItem("scorev").Value);
            string name = node.Attributes.GetNamedItem("namev").Value;
            int _PType = int.Parse(node.Attributes.GetNamedItem("ptype").Value);
            int _ControlV = int.Parse(node.Attributes.GetNamedItem("control").Value);
            // float.Parse here and ToString in CreateXMLWithName both use the current culture, so
            // values round-trip when the culture stays the same.
            float _AudioV = float.Parse(node.Attributes.GetNamedItem("audiov").Value);

            RankData _RankData = new RankData(rank, name, score, _PType, _ControlV, _AudioV);
            m_RankDataDic.Add(_RankData.m_RankV, _RankData);
        }
    }

    public void UpdateXML(string _name, RankData _rankData)
    {
        m_RankDataList.Clear();
        // Replaces the row at that rank in place; other ranks keep their rows and nothing shifts
        // down.
        m_RankDataDic[_rankData.m_RankV] = _rankData;

        foreach (int index in getInstance().m_RankDataDic.Keys)
        {
            RankData rankData = getInstance().m_RankDataDic[index];
            m_RankDataList.Add(rankData);
        }

        // Rewrites the entire file from m_RankDataList, not just the changed row.
        CreateXML();
    }

    private void InitRankData()
    {
        for (int i = 0; i < m_ShowNum; i++)
        {
            // Placeholder row: rank i+1, an empty name, score 0, both int settings 0 and an audio
            // value of 1.
            RankData _rankData = new RankData(i + 1, string.Empty, 0, 0, 0, 1);
            m_RankDataList.Add(_rankData);
        }
    }

    #endregion
    public void SetRankData(int _Score, string _Name, int _PType, int _ControlV, float _AudioV)
    {
        int _Rank = -1;
        // Example with one stored row at score 50: a new score of 60 or 50 gets rank 1 and
        // replaces that row, while 30 leaves _Rank at -1 and nothing is saved.
        foreach (int index in getInstance().m_RankDataDic.Keys)
        {
            RankData rankData = getInstance().m_RankDataDic[index];
            // The first row in dictionary enumeration order whose score is not above the new one
            // wins, so a tie goes to the new score.
            if (_Score >= rankData.m_ScoreV)
            {
                _Rank = rankData.m_RankV;
                break;
            }
        }
        if (_Rank < 0)
            return;

        RankData _RankData = new RankData(_Rank, _Name, _Score, _PType, _ControlV, _AudioV);
        UpdateXML(XMLName, _RankData);
    }
}
