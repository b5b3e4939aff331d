// Stands in for the host's EffectScript.EffectText: the sections of one effect file.
namespace EffectScript
{
    /// <summary>
    /// One effect file as read by EffectFunctions.ParseEffectFile. A tag missing from the file
    /// leaves its string empty and its flag true.
    /// </summary>
    public class EffectText
    {
        public string EffectTypeText = "", Name = "", Author = "", Version = "", Description = "";
        public bool drawEdge = true, drawSelfShadow = true;
        public string WorldMatrix = "", ViewMatrix = "", ProjMatrix = "", Declare = "", VertexColor = "", Code = "";
        public string BlendState = "", DepthStencilState = "", RasterizerState = "";
        public string CommandDeclare = "", CommandInitialize = "", RenderCommands = "";

        internal void Set(string tag, string value)
        {
            switch (tag)
            {
                case "Type": EffectTypeText = value; break;
                case "Name": Name = value; break;
                case "Author": Author = value; break;
                case "Version": Version = value; break;
                case "Description": Description = value; break;
                case "DrawEdge": drawEdge = ParseFlag(value); break;
                case "DrawSelfShadow": drawSelfShadow = ParseFlag(value); break;
                case "WorldMatrix": WorldMatrix = value; break;
                case "ViewMatrix": ViewMatrix = value; break;
                case "ProjectionMatrix": ProjMatrix = value; break;
                case "Declare": Declare = value; break;
                case "VertexColor": VertexColor = value; break;
                case "Code": Code = value; break;
                case "BlendState": BlendState = value; break;
                case "DepthStencilState": DepthStencilState = value; break;
                case "RasterizerState": RasterizerState = value; break;
                case "CommandDeclare": CommandDeclare = value; break;
                case "CommandInitialize": CommandInitialize = value; break;
                case "RenderCommands": RenderCommands = value; break;
            }
        }

        // bool.ToString() writes "True" or "False"; anything but false counts as true.
        static bool ParseFlag(string value)
        {
            return !string.Equals(value.Trim(), "False", System.StringComparison.OrdinalIgnoreCase);
        }
    }
}
