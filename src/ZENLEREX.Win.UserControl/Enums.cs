namespace ZENLEREX.Win.UserControl
{
	public enum DataType { Char }
	public enum QueryConnectionType { AndConnection }
	public enum QueryType { RealTimeDBQuery }
}
