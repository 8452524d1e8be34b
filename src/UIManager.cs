global using UIManager = GameUIManager;
