// Stands in for the host's EffectScript script interfaces that the command templates name.
namespace EffectScript
{
    /// <summary>Drawing commands of a scene effect's script.</summary>
    public interface ISceneContext
    {
        /// <summary>Empty names select the default targets.</summary>
        void SetRenderTarget(string depthStencilTexture, string colorTexture);
        void ClearColor(float r, float g, float b, float a);
        void ClearDepth(float depth);
        void DrawScene();
        void DrawPass(string passName);
    }

    public interface IObjectContext
    {
    }

    public interface IScriptCamera
    {
    }

    public interface IScriptLight
    {
    }

    public interface IScriptModel
    {
    }
}
